/*
 * Runs each level as a series of stages and owns the static level and kill counters. Update polls
 * RoomTemplates and EnemyTemplates every frame and calls changeLevelStageNum when a stage's
 * condition is met. That method does the work for entering the new stage: building rooms, walling
 * off the grid, spawning mobs or bosses, or showing the player. ExitRoom closes the loop by
 * setting stage 0, which tears down the level and raises levelNum. This class also restarts the
 * game music whenever nothing is playing.
 */
using UnityEngine;
using UnityEngine.UI;  
using UnityEngine.SceneManagement;
using TMPro;

public class GameStages : MonoBehaviour
{
    /*
    1: Entry room and 4 connectors [levelStage = 0]
    2: Wall up and mobSpawn [levelStage = 1]
    3: Wait for Mobs to die [levelStage = 2]
    4: Summon boss wait for him to die [levelStage = 3]
    5: Open escape room [levelStage = 4]
    */

    public int levelStage;
    public static int levelNum;

    private RoomTemplates templates;
    private EnemyTemplates enemyTemplates;
    private PlayerController playerController;
    private Music music;
    public GameObject playerBody;
    private LevelNumber ln;
    public GameObject playerHealthBar;
    public GameObject enemyHealthBar;
    public GameObject exitMarker;
    public GameObject controlsIntroImage;
    private ControlOpacity opacity;
    public Text levelNumText;
    public TextMeshProUGUI killCountText;
    public static int killCount;
    private bool transitionBool;

    void Start()
    {
        templates = GameObject.FindGameObjectWithTag("RoomTemplatesTag").GetComponent<RoomTemplates>();
        enemyTemplates = GameObject.FindGameObjectWithTag("EnemyTemplatesTag").GetComponent<EnemyTemplates>();
        music = GameObject.FindGameObjectWithTag("MusicTag").GetComponent<Music>();
        opacity = controlsIntroImage.GetComponent<ControlOpacity>();
        ln = GameObject.FindGameObjectWithTag("LevelsTag").GetComponent<LevelNumber>();
        // levelNum is static, so it is reset here on each scene load; the first level is then
        // generated after one second.
        levelNum = 1;
        levelStage = 0;
        templates.resetSpawnedTimer();
        changeKillCountText();
        Invoke("firstGeneration", 1f);
    }

    private void firstGeneration()
    {
        changeLevelNumText(levelNum);
        templates.genEntryRoom();
        templates.isSpawnedTimerActive = true;
    }

    public void IncreaseKillCount()
    {
        killCount++;
        changeKillCountText();
    }

    public void changeKillCountText()
    {
        killCountText.text = "Ghouls killed: " + killCount.ToString();
    }

    /// <summary>
    /// Performs only the entry actions for a stage. Each branch runs just for the number passed in,
    /// and Update supplies the next number once that stage's condition holds.
    /// </summary>
    public void changeLevelStageNum(int num)
    {
        levelStage = num;

        if (levelStage == 0)
        {
            playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
            templates.deconstructLevel();
            playerController.resetPlayerPosition();
            // The body stays hidden while rooms generate. It reappears at stage 2, or at stage 3
            // on the final level.
            playerBody.SetActive(false);
            templates.resetSpawnedTimer();
            templates.genEntryRoom();
            templates.isSpawnedTimerActive = true;
            changeLevelNum();
        } 
        if (levelStage == 1)
        {
            // Fills every empty cell of the 9 by 9 segment grid with a closed exterior piece, then
            // picks the exit room.
            for (int i = 0; i < 9; i++)
            {
                for (int n = 0; n < 9; n++)
                {
                    if (templates.allSegments[i][n] == null)
                    {
                        templates.placeClosedRoomExterior(i, n);
                    }
                }
            }
            templates.markExitRoom();

            // Ordinary mobs appear only below the final level; on the final level Update goes
            // straight to the boss stage.
            if (LevelNumber.finalLevelNumber > levelNum)
            {
                enemyTemplates.resetMobSpawnTimer();
                enemyTemplates.isEnemySpawningActive = true;
                enemyTemplates.spawnMobs();   
            }
        }
        if (levelStage == 2)
        {
            playerBody.SetActive(true);
            playerHealthBar.SetActive(true);
        }
        if (levelStage == 3)
        {
            enemyTemplates.clearEnemies();
            enemyHealthBar.SetActive(true);

            if (LevelNumber.finalLevelNumber > levelNum)
            {
                enemyTemplates.spawnLevelBoss();
            }
            else if (levelNum >= LevelNumber.finalLevelNumber)
            {
                playerBody.SetActive(true);
                enemyTemplates.spawnGameBoss();
            }
 
            // Set after spawning, so that Update does not end stage 3 on the next frame before the
            // boss can be hit.
            enemyTemplates.isLevelBossAlive = true;
        }
        if (levelStage == 4)
        {
            if(exitMarker == null){
                UnityEngine.Debug.Log("Null 1");
            }
        }

        UnityEngine.Debug.Log("Level Stage: " + levelStage.ToString());
    }

    private void changeLevelNum()
    {
        levelNum++;
        // Hides the controls hint for good on reaching level 2, which matches ControlOpacity
        // fading it only during level 1.
        if (levelNum == 2){
            opacity.DeactivateControlsIntro();
        }
        changeLevelNumText(levelNum);
    }

    private void changeLevelNumText(int n)
    {
        levelNumText.text = n.ToString();
    }
    
    void Update()
    {
        // Stage 0 ends once the room spawn timer runs out; every room that AddRoom registers
        // restarts that timer.
        if (levelStage == 0 && templates.isSpawnedTimerActive && templates.spawnedTimer <= 0)
        {
            templates.isSpawnedTimerActive = false;
            changeLevelStageNum(1);
        }

        if (levelStage == 1 && enemyTemplates.mobSpawnedTimer <= 0)
        {
            enemyTemplates.isEnemySpawningActive = false;

            // No mobs were spawned on the final level, so stage 2 is skipped.
            if (LevelNumber.finalLevelNumber > levelNum)
            {
                changeLevelStageNum(2);
            }
            else
            {
                changeLevelStageNum(3);
            }
        }

        // Bullet lowers aliveMobNum for each ordinary enemy it kills.
        if (levelStage == 2 && enemyTemplates.aliveMobNum == 0)
        {
            changeLevelStageNum(3);
        }

        if (levelStage == 3 && enemyTemplates.isLevelBossAlive == false)
        {
            enemyHealthBar.SetActive(false);
            changeLevelStageNum(4);
        }
        // Starts a new random track whenever the current one has finished or was stopped.
        if (music.musicPlayer.isPlaying == false)
        {
            music.playGameMusic();
        }

        // Releasing M switches to another random track.
        if (Input.GetKeyUp(KeyCode.M))
        {
            music.musicPlayer.Stop();
            music.playGameMusic();
            UnityEngine.Debug.Log("Music reloaded");
        }

    }
}
