/*
 * Adds each enemy object that carries it to the shared EnemyTemplates mob list when it starts, or
 * logs a message instead if that list is missing.
 */
using UnityEngine;

public class AddEnemy : MonoBehaviour
{
    private EnemyTemplates npctemplates;

    void Start()
    {
        npctemplates = GameObject.FindGameObjectWithTag("EnemyTemplatesTag").GetComponent<EnemyTemplates>();
        addToEnemyList();
    }

    private void addToEnemyList()
    {
        if (npctemplates.mobs == null)
        {
            Debug.Log("mob list missing");
        }
        else
        {
            npctemplates.mobs.Add(this.gameObject);
        }
    }
}
