/*
 * Level select menu. Start disables buttons past the level reached stored in PlayerPrefs. Every
 * handler starts a coroutine that waits half a second of scaled time, then loads a scene by build
 * index or by name. The load therefore happens after the handler returns, and never while
 * Time.timeScale is 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelector : MonoBehaviour {

    public Button[] levelButtons;

    // Use this for initialization
    void Start () {

        // A missing key defaults to 1, so a fresh profile keeps only the first button enabled.
        int levelReached = PlayerPrefs.GetInt ("levelReached", 1);

        for (int i = 0; i < levelButtons.Length; i++)
        {
            // Button i is level i + 1, so with levelReached 3, indexes 3 and up are disabled.
            // Buttons are never re-enabled here.
            if (i + 1 > levelReached)
            {
                levelButtons[i].interactable = false;
            }
        }
		
	}

    /// <summary>
    /// Unity also calls a method named Reset in the editor when the component is added or reset
    /// from the Inspector, so that clears PlayerPrefs as well.
    /// </summary>
    public void Reset()
    {
        // Deletes every key, not just levelReached.
        PlayerPrefs.DeleteAll();
    }

    //Main Menu
    public void Menu()
    {
        StartCoroutine(pauseTimeMainMenu());

    }

    public void tutorial()
    {
        StartCoroutine(pauseTutorial());
        

    }
    public void Survival()
    {
        StartCoroutine(pauseSurvival());

    }

    //STAGE 1
    public void STAGE1TheForest()
    {
        StartCoroutine(pauseSTAGE1TheForest());


    }

    //STAGE 2
    public void STAGE2TheBeach()
    {
        StartCoroutine(pauseSTAGE2TheBeach());

    }

    //STAGE 3
    public void STAGE3PokioLimits()
    {
        StartCoroutine(pauseSTAGE3PokioLimits());

    }

    //STAGE 4
    public void STAGE4PokioHouseholds()
    {
        StartCoroutine(pauseSTAGE4PokioHouseholds());

    }

    //STAGE 5
    public void STAGE5PokioHarbo()
    {
        StartCoroutine(pauseSTAGE5PokioHarbor());

    }

    //STAGE 6
    public void STAGE6SkyWorldPlaz()
    {
        StartCoroutine(pauseSTAGE6SkyWorldPlaza());

    }

    //STAGE 7
    public void STAGE7TheBridge()
    {
        StartCoroutine(pauseSTAGE7TheBridge());

    }

    //STAGE 8
    public void STAGE8EnterHell()
    {
        StartCoroutine(pauseSTAGE8EnterHell());

    }

    //STAGE 9
    public void STAGE9HellonEarth()
    {
        StartCoroutine(pauseSTAGE9HellonEarth());

    }

    public void STAGE10TheFinalBattle()
    {
        StartCoroutine(pauseSTAGE10TheFinalBattle());

    }



    IEnumerator pauseTimeMainMenu()
    {

        yield return new WaitForSeconds(0.5f);

        // Build index 0 is the first scene in the build settings.
        SceneManager.LoadScene(0);


    }

    IEnumerator pauseTutorial()
    {

        yield return new WaitForSeconds(0.5f);
        // Names must match scenes added to the build settings, or the load fails.
        SceneManager.LoadScene("STAGE 0.0 Tutorial");


    }

    IEnumerator pauseSTAGE1TheForest()
    {

        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("STAGE 1.1 The Forest");


    }

    IEnumerator pauseSTAGE2TheBeach()
    {

        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("STAGE 1.2 The Beach");


    }

    IEnumerator pauseSTAGE3PokioLimits()
    {

        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("STAGE 1.3 Pokio Limits");


    }

    IEnumerator pauseSTAGE4PokioHouseholds()
    {

        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("STAGE 1.4 Pokio Households");


    }

    IEnumerator pauseSTAGE5PokioHarbor()
    {

        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("STAGE 1.5 Pokio Harbor");


    }

    IEnumerator pauseSTAGE6SkyWorldPlaza()
    {

        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("STAGE 1.6 SkyWorld Plaza");


    }

    IEnumerator pauseSTAGE7TheBridge()
    {

        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("STAGE 1.7 The Bridge");


    }

    IEnumerator pauseSTAGE8EnterHell()
    {

        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("STAGE 1.8 Enter Hell");


    }

    IEnumerator pauseSTAGE9HellonEarth()
    {

        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("STAGE 1.9 Hell on Earth");


    }

    IEnumerator pauseSTAGE10TheFinalBattle()
    {

        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("STAGE 1.10 The Final Battle");


    }


    IEnumerator pauseSurvival()
    {

        yield return new WaitForSeconds(0.5f);
        // Survival loads its own scene outside the numbered stages, after the same half-second
        // wait.
        SceneManager.LoadScene("Kaiju Survival Alpha");


    }

}
