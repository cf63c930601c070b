/*
 * Moves the player across the ground plane from the input axes, more slowly while the gun is
 * aiming, and turns it to face the mouse target every physics step. It applies contact damage from
 * enemies, 4 for ordinary ones and 7 for special ones, gated by the invulnerability timer in
 * PlayerFunctions. It can also move the player back to the origin for a new level.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public Rigidbody p_Rigidbody;
    PlayerFunctions functions;
    MousePosition mousePosition;

    public GameObject gunObject;
    GunScript gun;
 
    private float movementSpeed = 3.5f;
    private float aimingMovementSpeed = .8f;

    void Start()
    {
        functions = GameObject.FindGameObjectWithTag("PlayerFunctionsTag").GetComponent<PlayerFunctions>();
        mousePosition = GameObject.FindGameObjectWithTag("MouseTargetTag").GetComponent<MousePosition>();
        gun = gunObject.GetComponent<GunScript>();
        p_Rigidbody = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {

        float moveXAxis = Input.GetAxis("Horizontal");
        float moveZAxis = Input.GetAxis("Vertical");

        Vector3 position = transform.position;

        if (gun.isAiming == true)
        {
            position.x += aimingMovementSpeed * moveXAxis * Time.deltaTime;
            position.z += aimingMovementSpeed * moveZAxis * Time.deltaTime;
        }
        else
        {
            // Position is set directly rather than through the Rigidbody. With the axis at 1, the
            // player covers 3.5 units per second at full speed and 0.8 units per second while
            // aiming.
            position.x += movementSpeed * moveXAxis * Time.deltaTime;
            position.z += movementSpeed * moveZAxis * Time.deltaTime;
        }
        transform.position = position;

        transform.LookAt(mousePosition.transform.position);
    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("NormalEnemy") && functions.invulnTimer <= 0)
        {
            functions.TakeDamage(4);
            // Restarting the one-second invulnerability here stops an enemy that stays in contact
            // from dealing damage every physics step.
            functions.resetInvulnTimer();
        }

        if (other.CompareTag("SpecialEnemy") && functions.invulnTimer <= 0)
        {
            functions.TakeDamage(7);
            functions.resetInvulnTimer();
        }
    }

    public void resetPlayerPosition()
    {
        transform.position = new Vector3(0.0f, 0.0f, 0.0f);
    }
}
