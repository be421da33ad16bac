using System.Collections;
using UnityEngine;

/// <summary>
/// On the GM object. Shakes the main camera and then puts it back where it was; a shake asked
/// for during another one lengthens it.
/// </summary>
public class CameraShake : MonoBehaviour
{
    private float shakeAmount;
    private float shakeEnd;
    private bool shaking;

    public void Shake(float amount, float length)
    {
        shakeAmount = amount;
        shakeEnd = shaking && shakeEnd > Time.time + length ? shakeEnd : Time.time + length;
        if (!shaking)
        {
            StartCoroutine(Shaking());
        }
    }

    /// <summary>
    /// Every 0.01 s the camera moves to a random offset within ±shakeAmount of its rest position.
    /// </summary>
    IEnumerator Shaking()
    {
        shaking = true;
        Transform cam = Camera.main.transform;
        Vector3 restPosition = cam.position;
        while (Time.time < shakeEnd)
        {
            cam.position = restPosition + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0f);
            yield return new WaitForSeconds(0.01f);
        }
        cam.position = restPosition;
        shaking = false;
    }
}
