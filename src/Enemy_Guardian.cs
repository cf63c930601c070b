/*
 * Steers a guardian with its NavMeshAgent toward EnemyTemplates.victim. After a 0.1 second delay
 * it refreshes the destination twice a second.
 */
using UnityEngine;

public class Enemy_Guardian : MonoBehaviour
{
    private UnityEngine.AI.NavMeshAgent navComponent;
    private EnemyTemplates enemyTemplates;

    void Start()
    {
        navComponent = transform.GetComponent<UnityEngine.AI.NavMeshAgent>();
        InvokeRepeating("ReorientGuardian", 0.1f, 0.5f); 
        enemyTemplates = GameObject.FindGameObjectWithTag("EnemyTemplatesTag").GetComponent<EnemyTemplates>();
    }

    void ReorientGuardian()
    {
        // The Unity object test is false once the victim is unassigned or destroyed, and in that
        // case the agent keeps its last destination.
        if (enemyTemplates.victim)
        {
          navComponent.SetDestination(enemyTemplates.victim.position);  
        }
        
    }
}
