/*
 * Plays either the menu clip or one of three game tracks picked at random. Start rebuilds the
 * track list from the three clip fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class Music : MonoBehaviour
{
    public AudioSource musicPlayer;
    public AudioClip menuMusic;
    public AudioClip purgatory;
    public AudioClip the_unknown;
    public AudioClip echoes_of_time_v2;
    public List<AudioClip> soundtrack;

    void Start()
    {
        soundtrack = new List<AudioClip>();
        soundtrack.Add(purgatory);
        soundtrack.Add(the_unknown);
        soundtrack.Add(echoes_of_time_v2);
    }

    public void playGameMusic()
    {
        // Random.Range with integer bounds excludes the maximum, so with three tracks the index is
        // 0, 1 or 2.
        int outcome = Random.Range(0, soundtrack.Count);
        musicPlayer.clip = soundtrack[outcome]; 
        musicPlayer.Play();
    }

    public void playMenuMusic()
    {
        musicPlayer.clip = menuMusic; 
        musicPlayer.Play();
    }
}
