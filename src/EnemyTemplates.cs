/*
 * Owns enemy spawning for a level. GameStages calls spawnMobs, spawnLevelBoss or spawnGameBoss as
 * stages change, and it polls aliveMobNum, mobSpawnedTimer and isLevelBossAlive to decide when to
 * advance. The mob timer counts down only while isEnemySpawningActive is set. Guardians are placed
 * in realRooms and bosses in the last entry of rooms; RoomTemplates fills both lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyTemplates : MonoBehaviour
{
    private RoomTemplates templates;
    private GameStages stages;

    public GameObject guardian;
    public GameObject megaGuardian;
    public GameObject endBoss;
    public Transform victim;
    public List<GameObject> mobs;
    public int aliveMobNum;
    public float mobSpawnedTimer;
    public float mobSpawnedTimerInit = 1f;

    public bool isEnemySpawningActive;
    public bool isLevelBossAlive;
    private int divisor = 4;

    void Start()
    {
        templates = GameObject.FindGameObjectWithTag("RoomTemplatesTag").GetComponent<RoomTemplates>();
        stages = GameObject.FindGameObjectWithTag("GameStagesTag").GetComponent<GameStages>();
    }

    void Update()
    {

        if (isEnemySpawningActive)
        {
            mobSpawnedTimer -= Time.deltaTime;
        }
    }

    public void spawnMobs()
    {
        // Spawns one guardian plus one per 4 real rooms, counting back from the end of the list in
        // steps of 4. With 9 rooms that gives 3 tries at indices 7, 3 and -1, and any index that
        // is not above 0 is skipped.
        int num_of_guardians = 1 + templates.realRooms.Count/divisor;

        for(int i = 0; i < num_of_guardians; i++){
            int spawnLocation = templates.realRooms.Count - (2+(divisor*i));

            if (spawnLocation > 0){
                Instantiate(guardian, templates.realRooms[spawnLocation].transform.position, guardian.transform.rotation);
                mobSpawnedTimer = mobSpawnedTimerInit;
                aliveMobNum++;
            }
        } 
    }
    
    public void clearEnemies()
    {
        mobs.Clear();
    }

    public void spawnLevelBoss()
    {
                    Instantiate(megaGuardian, templates.rooms[templates.rooms.Count-1].transform.position, megaGuardian.transform.rotation);

    }
    public void spawnGameBoss()
    {
                    Instantiate(endBoss, templates.rooms[templates.rooms.Count-1].transform.position, endBoss.transform.rotation);
    }

    public void resetMobSpawnTimer()
    {
        mobSpawnedTimer = mobSpawnedTimerInit;
    }
}
