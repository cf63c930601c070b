/*
 * Drives a fired projectile, which destroys itself after one second. When it touches an ordinary
 * enemy, that enemy dies at once, the death sound plays, the kill count goes up and the alive-mob
 * counter that GameStages polls goes down. Bosses take 4 damage per bullet through their own
 * TakeDamage. If that leaves them at zero or less, this script destroys them and clears
 * EnemyTemplates.isLevelBossAlive, which lets GameStages move to the exit stage.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    private float lifeTime;
    private EnemyTemplates enemyTemplates;
    private Sounds gameSound;
    private GameStages stages;


    void Start()
    {
        enemyTemplates = GameObject.FindGameObjectWithTag("EnemyTemplatesTag").GetComponent<EnemyTemplates>();
        gameSound = GameObject.FindGameObjectWithTag("SoundTag").GetComponent<Sounds>();
        stages = GameObject.FindGameObjectWithTag("GameStagesTag").GetComponent<GameStages>();
        lifeTime = 1f;
    }

    void Update()
    {
        lifeTime -= Time.deltaTime;

        if (lifeTime <= 0)
        {
            Destroy(this.gameObject);
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        
        if (other.CompareTag("NormalEnemy"))
        {
            gameSound.playSound(gameSound.enemyDeathSound);
            Destroy(other.gameObject);
            stages.IncreaseKillCount();
            enemyTemplates.aliveMobNum--;
            Destroy(this.gameObject);
        }
        if (other.CompareTag("SpecialEnemy"))
        {

            // Below the final level the special enemy is the level boss, and on the final level it
            // is the game boss, so the branch reads the matching component.
            if (GameStages.levelNum < LevelNumber.finalLevelNumber)
            {
               other.GetComponent<Enemy_BossGuardian>().TakeDamage(damage:4);
               Destroy(this.gameObject);

               if (other.GetComponent<Enemy_BossGuardian>().currentHealth <= 0)
               {
                    Destroy(other.gameObject);
                    stages.IncreaseKillCount();
                    enemyTemplates.isLevelBossAlive = false;
               }
            }
            else if (GameStages.levelNum >= LevelNumber.finalLevelNumber)
            {

                other.GetComponent<Enemy_GameBoss>().TakeDamage(damage:4);
                Destroy(this.gameObject);

                if (other.GetComponent<Enemy_GameBoss>().currentHealth <= 0)
                {
                    Destroy(other.gameObject);
                    stages.IncreaseKillCount();    
                    enemyTemplates.isLevelBossAlive = false;
                }

            }
        }
    }

}
