using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the popup after every listed tutorial enemy has been destroyed or hidden by its death.
/// </summary>
public class EnemyCounterTutorial : MonoBehaviour
{

    bool counter;
    public GameObject enemyOne;
    public GameObject enemyTwo;
    public GameObject enemyTree;
    public GameObject enemyFour;
    public GameObject enemyFive;
    public GameObject enemySix;

    public GameObject popup;
    // Start is called before the first frame update
    void Start()
    {
        popup.SetActive(false);
        counter = false;
    }

    void FixedUpdate()
    {
        
        // An enemy is gone once destroyed (null under Unity's rules) or hidden at the end of its
        // death, so this turns true once all six are gone.
        if ((enemyOne == null || !enemyOne.activeInHierarchy) && (enemyTwo == null || !enemyTwo.activeInHierarchy) && (enemyTree == null || !enemyTree.activeInHierarchy) && (enemyFour == null || !enemyFour.activeInHierarchy) && (enemyFive == null || !enemyFive.activeInHierarchy) && (enemySix == null || !enemySix.activeInHierarchy))
        {
            // Starts a new coroutine on every physics step from then on, each turning the popup on
            // after 2 seconds.
            StartCoroutine(PopUp());
        }
    }

    IEnumerator PopUp()
    {
        yield return new WaitForSeconds(2);
        counter = true;
        if(counter == true && popup != null)
        {
            popup.SetActive(true);
        }
    }
}
