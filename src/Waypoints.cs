/*
 * Collects this object's children, in hierarchy order, into a static array once on Awake for other
 * scripts to read.
 */
using UnityEngine;

public class Waypoints : MonoBehaviour
{
    public static Transform[] points;

    void Awake()
    {
        points = new Transform[transform.childCount];
        for (int i = 0; i < points.Length; i++)
        {
            points[i] = transform.GetChild(i);
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
