/*
 * Holds a health value that starts each object at its maximum of 20.
 */
using UnityEngine;

public class EnemyFunctions : MonoBehaviour
{
    
    public int maxHealth = 20;
    public int currentHealth;

    void Start()
    {
        currentHealth = maxHealth;
    }
    void Update()
    {
        
    }

}
