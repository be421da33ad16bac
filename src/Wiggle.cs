/*
 * Moves the object from its start position out to a random nearby point and back, shaping each
 * trip with curve, then picks a new point.
 */
using UnityEngine;

public class Wiggle : MonoBehaviour
{
    public AnimationCurve curve;
    public Vector3 distance;
    public float speed;

    private Vector3 startPos;
    private Vector3 toPos;
    private float timeStart;

    void randomToPos(){
        toPos = startPos;
        // Each axis gets an offset within plus or minus its distance component.
        toPos.x += Random.Range(-1f,1f) * distance.x;
        toPos.y += Random.Range(-1f,1f) * distance.y;
        toPos.z += Random.Range(-1f,1f) * distance.z;
        timeStart = Time.time;


    }
    void Start()
    {
        startPos = transform.position;
        randomToPos();



    }

    // Update is called once per frame
    void Update()
    {
        // speed is the length of one out-and-back trip in seconds.
        float timeElapsed = (Time.time - timeStart) / speed;
        float curveValue = curve.Evaluate(timeElapsed);

        if (timeElapsed > 1f){
            randomToPos();


        }else if(timeElapsed<0.5f){
            // The curve value is doubled on the way out and shifted by 0.5 on the way back; with a
            // linear curve, time 0.25 is halfway out and 0.75 is halfway back.
            transform.position = Vector3.Lerp(startPos, toPos, curveValue*2);


        }else{

            transform.position = Vector3.Lerp(toPos, startPos,(curveValue - 0.5f) *2);


        }

        

        
    }
}
