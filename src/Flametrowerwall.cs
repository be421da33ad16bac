/*
 * Runs a timed flame-wall ability. flameAbility restarts the cooldown and starts a coroutine that,
 * after half a second, turns all four flame objects on for five seconds and then off. FixedUpdate
 * drains the cooldown, draws the fill and keeps Ability1 disabled until it reaches zero, when the
 * text shows FlameOn!.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Flametrowerwall : MonoBehaviour {

    public GameObject Flametrower1;
    public GameObject Flametrower2;
    public GameObject Flametrower3;
    public GameObject Flametrower4;

    [Header("Ability UI Stuff")]

    public Button Ability1;
    private float AbilityCoolDown;
    public float AbilityCoolDownStart = 5;
    public Text coolDownTextDisplay;
    public Image abilityCoolDownImage;
    // Start is called before the first frame update
    void Start() {

        AbilityCoolDown = AbilityCoolDownStart;

        Ability1.interactable = false; // Disables the button ... remove this if something exists in your GUI script already that handles this

        
        // All four walls start hidden, so they appear only through shoot.
        Flametrower1.SetActive(false);
        Flametrower2.SetActive(false);
        Flametrower3.SetActive(false);
        Flametrower4.SetActive(false);
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the countdown still tracks
    /// real seconds while ticking at the physics rate.
    /// </summary>
    void FixedUpdate() {
        abilityCoolDownImage.fillAmount = AbilityCoolDown / AbilityCoolDownStart;
        if (AbilityCoolDown > 0) {
            Ability1.interactable = false;
            coolDownTextDisplay.text = Mathf.Round(AbilityCoolDown).ToString();

            AbilityCoolDown -= Time.deltaTime;
        }

        if (AbilityCoolDown < 0) {
            AbilityCoolDown = 0;
            Ability1.interactable = true;
            coolDownTextDisplay.text = "FlameOn!";
        }        
    }

    public void flameAbility() {
        AbilityCoolDown = AbilityCoolDownStart;
        StartCoroutine(shoot());
    }

    IEnumerator shoot() {

        yield return new WaitForSeconds(0.5f);
        Flametrower1.SetActive(true);
        Flametrower2.SetActive(true);
        Flametrower3.SetActive(true);
        Flametrower4.SetActive(true);
        // The walls stay on for five seconds whatever AbilityCoolDownStart is set to.
        yield return new WaitForSeconds(5);
        Flametrower1.SetActive(false);
        Flametrower2.SetActive(false);
        Flametrower3.SetActive(false);
        Flametrower4.SetActive(false);
    }


}
