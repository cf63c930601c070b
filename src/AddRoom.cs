/*
 * Registers a generated room segment with RoomTemplates one second after it starts. It sorts the
 * segment into lists by its components, moves it under the segment folder and records it in the 9
 * by 9 segment grid by its position.
 */
using UnityEngine;

public class AddRoom : MonoBehaviour
{
    private RoomTemplates templates;
    private GameStages stages;

    void Start()
    {
        templates = GameObject.FindGameObjectWithTag("RoomTemplatesTag").GetComponent<RoomTemplates>();
        stages = GameObject.FindGameObjectWithTag("GameStagesTag").GetComponent<GameStages>();
        Invoke("addToRoomsList", 1f);
    }

    private void addToRoomsList()
    {
        closedRoom isClosedRoom = this.GetComponent<closedRoom>();
        ExitRoom isExitRoom = this.GetComponent<ExitRoom>();

        if (isClosedRoom!= null)
        {
            // Rooms with a closedRoom component go only into the general rooms list.
            templates.rooms.Add(this.gameObject);
        }
        else if (isExitRoom != null)
        {
            stages.exitMarker = this.gameObject;
            templates.rooms.Add(this.gameObject);
        }
        else
        {
            // Only rooms with neither component go into realRooms, which is the list
            // EnemyTemplates.spawnMobs picks guardian spots from.
            templates.rooms.Add(this.gameObject);
            templates.realRooms.Add(this.gameObject);
        }

        this.gameObject.transform.parent = templates.segmentFolder.transform;
        // Every registration restarts the room spawn timer, and GameStages waits for that timer to
        // run out before it leaves stage 0.
        templates.resetSpawnedTimer();
        this.addToSegmentsList();
    }

    private void addToSegmentsList()
    {
        float xcoord = this.transform.position.x;
        float zcoord = this.transform.position.z;

        // Cells are 10 units wide, and the offset of 4 centres the grid on the origin. World z
        // picks the row and world x picks the column, so x 20, z -10 gives row 3, column 6.
        int x = (int)(zcoord/10 + 4);
        int y = (int)(xcoord/10 + 4);

        templates.allSegments[x][y] = this.gameObject;
    }
}
