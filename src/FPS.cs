/*
 * Counts Update calls in each elapsed second of game time and draws the last count as an on-screen
 * label. The object survives scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class FPS : MonoBehaviour
{
    private float timeA;
    public int fps;
    public int lastFPS;
    public GUIStyle textStyle;

void Start () {
    timeA = Time.time;
        DontDestroyOnLoad (this);
}

void Update () {


        if (Time.time - timeA <= 1)
{
    fps++;

}
else {
    lastFPS = fps +1;
    timeA = Time.time;
    fps = 0;
}

    }

    void OnGUI (){
        GUI.Label(new Rect(450, 5, 30,30), " "+lastFPS, textStyle);
    }
}
