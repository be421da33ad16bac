using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the popup after every listed tutorial enemy has been destroyed.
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
        
        // A destroyed object compares equal to null under Unity's rules, so this turns true once
        // all six are gone.
        if (enemyOne == null && enemyTwo == null && enemyTree == null && enemyFour == null && enemyFive == null && enemySix == null)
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
