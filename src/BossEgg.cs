/*
 * A short-lived egg that, 0.275 seconds after it starts, takes one random enemy from the shared
 * ObjectPooler and places it just below itself, then deactivates itself 0.25 seconds later. Start
 * runs once per object, so the sequence plays only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossEgg : MonoBehaviour
{

    private int randEnemy;
    public GameObject[] enemies;

    public int enemiesArrayNumber = 8;

    public float yMinSpawnPos = -5f;
    public float yMaxSpawnPos = 5f;

    public float xSpawnPos = -10f;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(KillOnAnimationEnd());

    }

    void SpawnRandom()
    {

        // With the default of 8, this picks index 1 through 7, because the upper bound is
        // excluded. enemies needs at least enemiesArrayNumber entries.
        randEnemy = Random.Range(1, enemiesArrayNumber);

        // Objects are looked up in the pool by prefab name. When nothing is returned, no enemy
        // appears.
        GameObject obj = ObjectPooler.SharedInstance.GetPooledObject(enemies[randEnemy].name);
        if (obj != null)
        {
            obj.transform.position = transform.TransformPoint(0, -0.2f, 0);
            obj.transform.rotation = Quaternion.identity;
            obj.SetActive(true);
        }
    }

    IEnumerator KillOnAnimationEnd()
    {
        yield return new WaitForSeconds(0.275f);
        SpawnRandom();

        yield return new WaitForSeconds(0.25f);
        gameObject.SetActive(false);
        
    }

}
