using UnityEngine;

public class GotoMouse : MonoBehaviour
{
    private Vector3 target;
    public float speed = 1.5f;

    // Start is called before the first frame update
    void Start()
    {
        target = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // The object moves toward the last left-click position.
            target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Keeps the object's own z so it stays at its depth.
            target.z = transform.position.z;
        }

        // Speed is in units per second. MoveTowards stops exactly on the target.
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);

    }
}
