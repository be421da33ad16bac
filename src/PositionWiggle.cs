using UnityEngine;

public class PositionWiggle : MonoBehaviour {

  /// Speed of camera move translation
  public float speed = 1;

  /// Destination position of the camera
  private Vector3 destination;

  /// Maximum offset of the random destination on each axis
  public float amplitude = 2;

  /// Amount of time the noise remains the same before being regenerated
  public int octaves = 4;

//Local variable of the script
  private Vector3 velocity = Vector3.zero;
  private int currentTime;

	/// <summary>
	/// Counts fixed steps, not seconds: a new destination is picked every octaves + 1 steps, first
	/// on step 6 with octaves 4.
	/// </summary>
	void FixedUpdate () {

    //If time is greater than the octaves number generate a random vector
    if (currentTime > octaves) {
      currentTime = 0;
      // Destination is a world point within ±amplitude of the origin, not of the start position,
      // and is the origin until the first pick.
      destination = generateRandomVector (amplitude);
    }
    //Do smooth damp movement behaviour
    transform.position = Vector3.SmoothDamp (transform.position, destination, ref velocity, speed);
    //Meanwhile increment time
    currentTime = currentTime + 1;
  }

  //Generate a random vector
  private Vector3 generateRandomVector (float amp) {
    Vector3 vector;
    vector = new Vector3 ();
    // Vector3 indices 0, 1, 2 are x, y, z.
    for (int i = 0; i < 3; i++) {
      //Get random value between -amplitude and amplitude
      float num = Random.Range (-amp, amp);
      //Assign value to vector component
      vector[i] = num;
    }
    return vector;
  }
}
