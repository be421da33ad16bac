/*
 * Each time this object is enabled, a coroutine spawns the player and then two mechs at fixed
 * positions, staggered in time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MechsSpawner : MonoBehaviour
{
    public GameObject player;
    public GameObject mech1;
    public GameObject mech2;

    public Vector2 playerpos;
    public Vector2 mech1pos;
    public Vector2 mech2pos;

    int levelReached;
    public float OdinDelay = 0.2f;

    private void OnEnable()
    {
        StartCoroutine(Deployer());

    }


    IEnumerator Deployer()
    {


        // With the default delay, spawns come at 0.2, 0.4 and 1.1 seconds after enable.
        yield return new WaitForSeconds(OdinDelay);

        // Vector2 positions convert to Vector3 with z = 0.
        Instantiate(player,playerpos, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);

        Instantiate(mech2, mech2pos, Quaternion.identity);
        yield return new WaitForSeconds(0.7f);

        Instantiate(mech1, mech1pos, Quaternion.identity);


    }

}
