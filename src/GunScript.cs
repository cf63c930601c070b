/*
 * Fires bullets only while aim mode is on. Releasing either Shift key toggles aim mode and its
 * guides. While aiming, holding the left mouse button fires one bullet every 0.8 seconds along the
 * gun's forward direction. PlayerController reads isAiming to slow the player's movement.
 */
using UnityEngine;

public class GunScript : MonoBehaviour
{
    public Rigidbody bullet;
    public float bulletSpeed = 25;
    private float fireTimer;
    private float fireTimerInit;
    public GameObject aimGuides;
    private PlayerController controller;
    public bool isAiming;

    void Start()
    {
        fireTimer = 0;
        fireTimerInit = 0.8f;
        controller = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
    }

    private void Fire()
    {
        var instanceBullet = Instantiate(bullet, transform.position, transform.rotation);
        // At the default speed of 25 units per second, and with Bullet removing itself after one
        // second, a bullet travels about 25 units.
        instanceBullet.velocity = transform.forward * bulletSpeed;
         
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.LeftShift) || Input.GetKeyUp(KeyCode.RightShift))
        {
            if (!isAiming)
            {
                aimGuides.SetActive(true);
                isAiming = true;
            }
            else
            {
                aimGuides.SetActive(false);
                isAiming = false;
            }
        }

        if (fireTimer > 0)
        {
            // The timer only counts down while it is positive, so firing becomes possible from the
            // frame after it reaches zero or below.
            fireTimer -= Time.deltaTime;
        }
        else
        {
            if (Input.GetKey(KeyCode.Mouse0) && canFire())
            {
                Fire();
                fireTimer = fireTimerInit;
            }
        }
    }

    private bool canFire()
    {
        bool checkCondition = false;

        if(fireTimer <= 0 && isAiming)
        {
            checkCondition = true;
        }

        return checkCondition;
    }

}
