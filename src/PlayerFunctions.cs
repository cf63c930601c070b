/*
 * Keeps the player's health and invulnerability timer. It reports damage to the health bar with a
 * hit or death sound, and on death it shows the failure screen. It also gives the player's
 * distance from the origin on the ground plane, which ControlOpacity uses to fade the controls
 * hint.
 */
using UnityEngine;

public class PlayerFunctions : MonoBehaviour
{
    public int maxHealth = 20;

    public GameObject playerBody;
    EndScreens end;

    public HealthBar healthBar;
    
    public int currentHealth;

    public float invulnTimer;
    private Sounds gameSound;


    void Start()
    {
        gameSound = GameObject.FindGameObjectWithTag("SoundTag").GetComponent<Sounds>();
        end = GameObject.FindGameObjectWithTag("Canvas").GetComponent<EndScreens>();
        playerBody.SetActive(true);
        currentHealth = maxHealth;
        healthBar.SetMaxHealth(maxHealth);
        invulnTimer = 0;
    }

    void Update()
    {
        if (invulnTimer > 0)
        {
            invulnTimer -= Time.deltaTime;
        }
    }
    public void TakeDamage(int damage)
    {
        currentHealth -= damage;

        healthBar.SetHealth(currentHealth);

        // Health is not clamped, so a hit of 4 damage from 2 health leaves -2 and takes this
        // branch.
        if (currentHealth <= 0)
        {
            gameSound.playSound(gameSound.playerDeathSound);
            DeathSequence();
        }
        else
        {
            gameSound.playSound(gameSound.playerHitSound);
        }
    }

    public void resetInvulnTimer()
    {
        invulnTimer = 1f;
    }

    void DeathSequence()
    {
        end.showFailureScreen();
    }

    public Vector3 playerPosition2D()
    {
        float x = playerBody.transform.position.x;
        float y = playerBody.transform.position.z;

        // Height is dropped so that distance ignores it: a body at (3, 5, 4) maps to (3, 0, 4),
        // which is 5 units from the origin.
        Vector3 pos2d = new Vector3(x,0,y);

        return pos2d;

    }

    public float playerDistanceFromCenter()
    {
        return Vector3.Distance(Vector3.zero, playerPosition2D());
    }
}
