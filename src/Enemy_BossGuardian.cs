/*
 * Gives the level boss 30 health, linked to the shared enemy health bar found by tag, and plays a
 * hit or death sound on each hit. It only lowers health. Bullet reads currentHealth afterwards and
 * removes the boss, so at 4 damage per bullet the eighth hit takes it from 2 to -2.
 */
using UnityEngine;
using UnityEngine.UI;  

public class Enemy_BossGuardian : MonoBehaviour
{
    public int maxHealth = 30;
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
