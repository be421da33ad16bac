using UnityEngine;

/// <summary>
/// Turns the player's arm about z each frame to point at the mouse.
/// </summary>
public class ArmRotation : MonoBehaviour
{
    void Update()
    {
        Vector3 difference = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
        float rotZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0f, 0f, rotZ);
    }
}
