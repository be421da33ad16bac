/*
 * Handles main menu buttons: each public method plays a click or a menu slide sound, then loads a
 * scene or shows or hides an upgrade panel. NewGame and Selection wait half a second in a
 * coroutine before loading, while PLAY and Survival load at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuBottonNavigation : MonoBehaviour
{
    public AudioSource buttonClick;
    public AudioSource deployMenuUP;
    public AudioSource deployMenuDown;

    public GameObject OdinUI;
    public GameObject TechUI;
    public GameObject shopUI;
    public Button ContinueButton;
    public bool isFirstTime;
    public static userData UserStatus;
    private void Start()
    {
        // Caches the userData singleton in a static field and copies its first-game flag when this
        // object starts.
        UserStatus = userData.Instance;
        isFirstTime = UserStatus.isFirstGame;
    }
    private void OnEnable()
    {
       
    }
    public void PLAY()
    {
        buttonClick.Play();
        // Loads by build index, so this depends on the scene order in the build settings;
        // LoadinWallLevelSelection uses index 2.
        SceneManager.LoadScene(1);
    }

    public void NewGame()
    {
        buttonClick.Play();
        StartCoroutine(LoadingWallNewGameComic());
    }

    public void Selection()
    {
        buttonClick.Play();
        StartCoroutine(LoadinWallLevelSelection());
    }
    public void Survival()
    {
        SceneManager.LoadScene("Kaiju Survival Alpha");
        buttonClick.Play();

    }
    public void TemporalBotonesMenuLink()
    {
        SceneManager.LoadScene("LevelSelect  botones");

    }

    public void deployMenuOn()
    {
        deployMenuUP.Play();
    }

    public void deployMenuOff()
    {
        deployMenuDown.Play();
    }

    public void UpgradeODINOn()
    {
        deployMenuUP.Play();
        OdinUI.SetActive(true);
    }

    public void UpgradeODINOff()
    {
        deployMenuDown.Play();
        OdinUI.SetActive(false);
    }

    public void SoundMenuUp()
    {
        deployMenuUP.Play();
    }
    public void SoundMenuDown()
    {
        deployMenuDown.Play();
    }

    public void UpgradeOn()
    {
        deployMenuUP.Play();
        TechUI.SetActive(true);
    }

    public void UpgradeOff()
    {
        deployMenuDown.Play();
        TechUI.SetActive(false);
    }

    /// <summary>
    /// The 0.5 s wait runs before the load, so the click started in Selection plays that long in
    /// this scene; the coroutine runs on this object, so disabling the object first cancels the
    /// load.
    /// </summary>
    IEnumerator LoadinWallLevelSelection()
    {
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene(2);
    }

    IEnumerator LoadingWallNewGameComic()
    {
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("Comic");
    }

    /// <summary>
    /// Application.Quit has no effect in the editor; it only closes a built player.
    /// </summary>
    public void quitApp()
    {
        Application.Quit();
    }
}
