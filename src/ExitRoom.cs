/*
 * Ends a level when the player stands on the exit plate for about one second during stage 4. Below
 * the final level it sends GameStages back to stage 0 to build the next level. On the final level
 * it shows the success screen once.
 */
using UnityEngine;

public class ExitRoom : MonoBehaviour
{
    GameStages stages;
    EndScreens end;
    private float exitTimer;
    public float checkTimerInit = .1f;
    private float exitTimerInit = 1f;
    private bool onPlate;
    private float checkTimer;

    private bool isGameOver;
    
    void Start()
    {
        end = GameObject.FindGameObjectWithTag("Canvas").GetComponent<EndScreens>();
        stages = GameObject.FindGameObjectWithTag("GameStagesTag").GetComponent<GameStages>();
        onPlate = false;
        exitTimer = exitTimerInit;
        checkTimer = checkTimerInit;
    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Each physics step in contact drains the exit timer and rearms the 0.1 second check
            // timer, which Update uses to notice that the player has left.
            exitTimer -= Time.deltaTime;
            onPlate = true;
            checkTimer = checkTimerInit;
        }
    }

    void Update()
    {
        // Restarts the exit timer once the player has left the exit plate
        if (onPlate)
        {
            checkTimer -= Time.deltaTime;

            if(checkTimer <= 0)
            {
                exitTimer = exitTimerInit;
                onPlate = false;
            }
        }

        if (exitTimer <= 0 && stages.levelStage == 4)
        {
            if (GameStages.levelNum < LevelNumber.finalLevelNumber)
            {
                stages.changeLevelStageNum(0);
            }
            else if (GameStages.levelNum >= LevelNumber.finalLevelNumber && !isGameOver)
            {
                // This flag is set first so the success screen is shown only once while the exit
                // timer stays spent.
                isGameOver = true;
                UnityEngine.Debug.Log("You have finished the game!");
                end.showSuccessScreen();
            }
        }
    }

}
