/*
 * Gives the final-level boss 50 health on the shared enemy health bar and plays a hit or death
 * sound as damage lands. Removing the boss is left to Bullet, which checks currentHealth after
 * calling TakeDamage. At 4 damage per bullet, the thirteenth hit takes it from 2 to -2.
 */
using UnityEngine;

public class Enemy_GameBoss : MonoBehaviour
{
    public int maxHealth = 50;
    public int currentHealth;
    private HealthBarEnemy healthBarEnemy;
    public EnemyTemplates enemyTemplates;
    private Sounds gameSound;

    void SetupHealthBar()
    {
        healthBarEnemy = GameObject.FindGameObjectWithTag("HealthBar").GetComponent<HealthBarEnemy>();
        gameSound = GameObject.FindGameObjectWithTag("SoundTag").GetComponent<Sounds>();
        currentHealth = maxHealth;
        healthBarEnemy.SetMaxHealth(maxHealth);
    }

    void Start()
    {
        SetupHealthBar();
        healthBarEnemy.SetMaxHealth(maxHealth);
    }

    public void TakeDamage(int damage)
    {
        currentHealth -= damage;
        healthBarEnemy.SetHealth(currentHealth);
        if (currentHealth > 0)
        {
            gameSound.playSound(gameSound.enemyHitSound);
        }
        if (currentHealth <= 0)
        {
                gameSound.playSound(gameSound.enemyDeathSound);
        }
    }
}
