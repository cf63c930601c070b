/*
 * Spawn points place rooms one at a time. Each point finds the RoomTemplates by tag, schedules
 * itself for destruction after spawnedTimer seconds, and after 0.2 seconds places one room at its
 * x/z position. The room comes from the list that matches openingDirection, or is an end piece
 * past ±40 on the relevant axis. If two unspawned points touch, one seals the spot with closedRoom
 * and destroys itself. The shared spawned flag then stops both from placing anything more.
 */
using UnityEngine;

public class RoomSpawner : MonoBehaviour
{
    public int openingDirection;
    // 1 --> need bottom door
    // 2 --> need top door
    // 3 --> need left door
    // 4 --> need right door

    private RoomTemplates templates;
    private int rand;
    /// <summary>
    /// Set by Spawn or by trigger contact; other spawners read it to decide whether to seal.
    /// </summary>
    public bool spawned = false;
    /// <summary>
    /// Static, so one value governs every spawner; it must exceed the 0.2 second Spawn delay or
    /// Spawn never runs.
    /// </summary>
    public static float spawnedTimer = 1.5f;

    void Start()
    {
        Destroy(gameObject, spawnedTimer);   // prevents proliferation of stuff
        // Throws if no object carries the tag or it lacks RoomTemplates.
        templates = GameObject.FindGameObjectWithTag("RoomTemplatesTag").GetComponent<RoomTemplates>();
        // The delay lets OnTriggerEnter between overlapping points run first, so a sealed point is
        // gone before it can place a room.
        Invoke("Spawn", 0.2f);
    }
    
    void Spawn()
    {
        if (!spawned)
        {
            float xcoord = gameObject.transform.position.x;
            float zcoord = gameObject.transform.position.z;

            // Y is forced to 0 so rooms sit on the floor plane whatever the point's height.
            Vector3 new_location = new Vector3(xcoord, 0f, zcoord);

            // Example: with direction 1 at z = 40 the point gets bottomEnd instead of a random
            // room, which closes off the grid edge.
            if (openingDirection == 1)
            {
                // need bottom door
                if (zcoord >= 40f)
                {
                    Instantiate(templates.bottomEnd, new_location, templates.bottomEnd.transform.rotation);
                }
                else
                {
                    // The integer Range excludes its upper bound, giving indices 0 to Length-1; an
                    // empty array throws.
                    rand = Random.Range(0, templates.bottomRooms.Length);
                    Instantiate(templates.bottomRooms[rand], new_location, templates.bottomRooms[rand].transform.rotation);
                }
            }
            else if (openingDirection == 2)
            {
                // need top door
                if (zcoord <= -40f)
                {
                    Instantiate(templates.topEnd, new_location, templates.topEnd.transform.rotation);
                }
                else
                {
                    rand = Random.Range(0, templates.topRooms.Length);
                    Instantiate(templates.topRooms[rand], new_location, templates.topRooms[rand].transform.rotation);
                }
            }
            else if (openingDirection == 3)
            {
                // need left door
                if (xcoord >= 40f)
                {
                    Instantiate(templates.leftEnd, new_location, templates.leftEnd.transform.rotation);
                }
                else
                {
                    rand = Random.Range(0, templates.leftRooms.Length);
                    Instantiate(templates.leftRooms[rand], new_location, templates.leftRooms[rand].transform.rotation);
                }
            }
            else if (openingDirection == 4)
            {
                // need right door
                if (xcoord <= -40f)
                {
                    Instantiate(templates.rightEnd, new_location, templates.rightEnd.transform.rotation);
                }
                else
                {
                    rand = Random.Range(0, templates.rightRooms.Length);
                    Instantiate(templates.rightRooms[rand], new_location, templates.rightRooms[rand].transform.rotation);
                }
            }
            // Also set for directions outside 1 to 4, which place nothing.
            spawned = true;
        }
    }

    void OnTriggerEnter(Collider other) 
    {
        if (other.CompareTag("SpawnPointTag"))
        {
            // never spawned before, but adjacent to already spawned one
            if (!(other.GetComponent<RoomSpawner>().spawned) && !spawned)
            {
                float xcoord = gameObject.transform.position.x;
                float zcoord = gameObject.transform.position.z;
                Vector3 new_location = new Vector3(xcoord, 0f, zcoord);
                Instantiate(templates.closedRoom, new_location, Quaternion.identity);
                Destroy(gameObject);
            }
            // Destroy is deferred, so the partner's later trigger sees this flag true and places
            // no second closed room.
            spawned = true;
        }
    }
}
