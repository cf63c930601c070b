/*
 * Moves this object to the point where a ray from the camera through the cursor hits a collider on
 * the chosen layers, so that PlayerController can face it. On a miss the object stays where it is.
 */
using UnityEngine;

public class MousePosition : MonoBehaviour
{
    [SerializeField] private Camera mainCamera;
    [SerializeField] private LayerMask layerMask;

    private void Update()
    {
        if (Physics.Raycast(mainCamera.ScreenPointToRay(Input.mousePosition), out var hit, float.MaxValue, layerMask))
        {
            transform.position = hit.point;
        }
    }
}
