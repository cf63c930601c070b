/*
 * Plays one clip at a time on a shared AudioSource; each call replaces the current clip and
 * restarts playback.
 */
using UnityEngine;

public class Sounds : MonoBehaviour
{
    public AudioSource soundPlayer;
    public AudioClip playerHitSound;
    public AudioClip playerDeathSound;
    public AudioClip enemyHitSound;
    public AudioClip enemyDeathSound;
    public AudioClip finalEnemyDeathSound;
    public void playSound(AudioClip sound)
    {
        soundPlayer.clip = sound;
        soundPlayer.Play();
    }
}
