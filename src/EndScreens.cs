/*
 * Shows the win or loss panel on the canvas. It hides the player body and fills in the level and
 * kill totals from the static counters in GameStages and LevelNumber. It restarts the game by
 * loading the scene one build index earlier.
 */
using UnityEngine;
using UnityEngine.UI;  
using UnityEngine.SceneManagement;

public class EndScreens : MonoBehaviour
{
    private PlayerFunctions pFunc;
    public GameObject failureScreen;
    public Text failureScreenText;
    public GameObject successScreen;
    public Text successScreenText;

    public void Awake()
    {
        pFunc =  GameObject.FindGameObjectWithTag("PlayerFunctionsTag").GetComponent<PlayerFunctions>();
    }

    public void showSuccessScreen()
    {
        pFunc.playerBody.SetActive(false);
        successScreen.SetActive(true);
        successScreenText.text = "Levels: " + LevelNumber.finalLevelNumber.ToString() + " | Ghouls killed: " + GameStages.killCount.ToString();
    }
    public void showFailureScreen()
    {
        pFunc.playerBody.SetActive(false);
        failureScreen.SetActive(true);
        failureScreenText.text = "Level " + GameStages.levelNum.ToString() + " out of " + LevelNumber.finalLevelNumber.ToString() + " | Ghouls killed: " + GameStages.killCount.ToString();
    }
    
    public void resetGame()
    {
        // The kill count is static, so it survives the scene load and has to be zeroed here.
        // MainMenu.PlayGame loads the next build index, and this call goes back by one.
        GameStages.killCount = 0;
        int buildIndex = SceneManager.GetActiveScene().buildIndex;
        SceneManager.LoadScene(buildIndex - 1);
    }
    
}
