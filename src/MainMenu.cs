/*
 * Handles the main menu. It starts the menu music, stops the music and loads the next scene in
 * build order, quits the application, or opens a web page in the browser.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    private Music music;
    public void PlayGame()
    {
        music.musicPlayer.Stop();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void QuitGame()
    {
        Debug.Log("Application quit");
        Application.Quit();
    }

    public void rickroll(){
        Application.OpenURL("https://www.youtube.com/watch?v=dQw4w9WgXcQ");
    }

    void Start()
    {
        music = GameObject.FindGameObjectWithTag("MusicTag").GetComponent<Music>();
        music.playMenuMusic();
    }
}
