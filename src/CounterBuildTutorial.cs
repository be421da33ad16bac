/*
 * Tracks two tutorial build steps. Each frame until the first step is done, it counts the tagged
 * walls and shows the count; then it watches for an upgraded wall. Finishing a step shows the
 * deploy panel and presses its close button through code.
 */
using UnityEngine;
using UnityEngine.UI;

public class CounterBuildTutorial : MonoBehaviour
{

    public GameObject[] walls;
    public GameObject deploy;
    public GameObject upgradeWallOne;
    public GameObject final;
    public GameObject triggerBullseye;


    public Text wallsCounter;

    public Button closeDeploy;

    public bool wallsOnGround;
    public bool wallsUpgradeOnGround;

    void OnEnable()
    {        
    }

    // Update is called once per frame
    void Update()
    {
        if (wallsOnGround == false)
        {
            CounterWalls();
        }

       
        if (wallsUpgradeOnGround == false)
        {
            // Unity gives spawned copies of a prefab a "(Clone)" suffix, so this finds an instance
            // of the prefab named "Wall upgraded". It stays null until one exists.
            upgradeWallOne = GameObject.Find("Wall upgraded(Clone)");
            CounterWallsUpgrade();
        }
    }

    void CounterWalls()
    {
        // This counts every active object with the tag, not only walls. For example, 3 shows "3 /4
        // WALLS", and a fourth ends this step.
        walls = GameObject.FindGameObjectsWithTag("DamageableObject");
        int count = walls.Length;

        wallsCounter.text = count + " /4 WALLS";

        if(count >= 4)
        {
            deploy.SetActive(true);
            closeDeploy.onClick.Invoke();
            wallsOnGround = true;
            Destroy(triggerBullseye);
        }
    }

    void CounterWallsUpgrade()
    {
       
        if(upgradeWallOne != null)
        {
            deploy.SetActive(true);
            closeDeploy.onClick.Invoke();
            wallsUpgradeOnGround = true;

            if(final != null)
            {
                final.SetActive(true);
            }
        }
    }
}
