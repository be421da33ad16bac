/*
 * Keeps reusable inactive copies of prefabs. Awake publishes the instance in SharedInstance, and
 * Start instantiates amountToPool copies of each ObjectPoolItem. GetPooledObject hands out an
 * inactive copy by prefab name and grows the pool when shouldExpand allows. Callers such as the
 * survival spawner position and activate the copy themselves, and deactivating it makes it
 * available again.
 */
using System.Collections.Generic;
using UnityEngine;

//Codigo de unity Learn Object Pooling
[System.Serializable]
public class ObjectPoolItem
{
    public GameObject objectToPool;
    public int amountToPool;
    public bool shouldExpand;
}

public class ObjectPooler : MonoBehaviour
{
    public static ObjectPooler SharedInstance;
    public List<ObjectPoolItem> itemsToPool; //Pool Surtidor
    public List<GameObject> pooledObjects;

    void Awake()
    {
        // Set in Awake so it exists before any Start runs; a later ObjectPooler overwrites it.
        SharedInstance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        pooledObjects = new List<GameObject>();
        foreach (ObjectPoolItem item in itemsToPool)
        {
            for (int i = 0; i < item.amountToPool; i++)
            {
                GameObject obj = Instantiate(item.objectToPool);
                obj.SetActive(false);
                pooledObjects.Add(obj);
                // Each Enemy-tagged copy decrements both spawners' static EnemiesAlive counters as
                // it is created.
                if (obj.tag == "Enemy")
                {
                    WaveSpawner.EnemiesAlive--;
                    WaveSpawnerSurvival.EnemiesAlive--;
                }
            }
        }
    }

   
    //Publico porque sera extraido por otros scripts
    public GameObject GetPooledObject(string name)
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            // Instantiate names copies "<prefab>(Clone)", so the prefab name plus that suffix
            // identifies them; the first inactive match is reused.
            if (!pooledObjects[i].activeInHierarchy && pooledObjects[i].name == name + "(Clone)") //activeInHierarchy = Si esta activo
            {
                return pooledObjects[i];
            }
        }


        foreach (ObjectPoolItem item in itemsToPool)

            if (item.objectToPool.name == name)
            {
                if (item.shouldExpand)
                {
                    GameObject obj = Instantiate(item.objectToPool);
                    obj.SetActive(false);
                    pooledObjects.Add(obj);
                    if (obj.tag == "Enemy")
                    {
                        WaveSpawner.EnemiesAlive--;
                        WaveSpawnerSurvival.EnemiesAlive--;
                    }
                    return obj;
                }
            }
        // Reached when no inactive copy exists and the matching item cannot expand, or when no
        // item has that name.
        return null;

    }
}
