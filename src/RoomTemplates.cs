/*
 * Holds the room prefabs and the level state that the spawners read. genEntryRoom places the entry
 * room and resets a countdown that Update lowers while isSpawnedTimerActive is true.
 * deconstructLevel destroys the rooms entries and empties both lists. markExitRoom places exitRoom
 * on the last realRooms entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomTemplates : MonoBehaviour
{
    public GameObject[] topRooms;
    public GameObject[] bottomRooms;
    public GameObject[] leftRooms;
    public GameObject[] rightRooms;

    public GameObject entryRoom;
    public GameObject closedRoom;

    public GameObject topEnd;
    public GameObject bottomEnd;
    public GameObject leftEnd;
    public GameObject rightEnd;

    /// <summary>
    /// A 9 by 9 jagged array; Awake allocates the rows, and cells stay null until assigned.
    /// </summary>
    public GameObject[][] allSegments = new GameObject[9][];

    public List<GameObject> rooms;
    public List<GameObject> realRooms;
    public GameObject exitRoom;

    public GameObject segmentFolder;

    public bool isSpawnedTimerActive = false;
    private float spawnedTimerInit = 1.5f;
    public float spawnedTimer;

    void Awake()
    {
        for (int i = 0; i < 9; i++)
        {
            allSegments[i] = new GameObject[9];
        }
    }


    void Start()
    {
    }

    void Update()
    {
        if (isSpawnedTimerActive)
        {
            // There is no floor, so the timer keeps falling below zero.
            spawnedTimer -= Time.deltaTime;
        }
    }

    public void genEntryRoom()
    {
        Instantiate(entryRoom, entryRoom.transform.position, Quaternion.identity);
        resetSpawnedTimer();
    }

    public void resetSpawnedTimer()
    {
        this.spawnedTimer = spawnedTimerInit;
    }

    public void deconstructLevel()
    {
        for (int i = 0; i < rooms.Count; i++)
        {
            Destroy(rooms[i]);
        }
        rooms.Clear();
        // Only rooms entries are destroyed; realRooms is just emptied.
        realRooms.Clear();
    }

    public void markExitRoom()
    {
        // Only the last index acts; an empty list places nothing.
        for (int room_num = 0; room_num < realRooms.Count; room_num++)
        {
            // last generated element
            if (room_num == (realRooms.Count - 1))
            {
                Instantiate(exitRoom, realRooms[room_num].transform.position, Quaternion.identity);
            }
        }
    }

    public void placeClosedRoomExterior(int columnNum, int rowNum)
    {
        // Example: column 2, row 6 gives position (20, 0, -20).
        float zcoord = (columnNum - 4) * 10;
        float xcoord = (rowNum - 4) * 10; 

        Vector3 new_location = new Vector3(xcoord, 0f, zcoord);
        Instantiate(closedRoom, new_location, Quaternion.identity);
    }



    
}
