using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps Ability1 disabled from Start until currentCooldown has counted down to zero, and
/// AbilityPress disables it again for another AbilityCoolDown seconds.
/// </summary>
public class AbilityButtoCoolDown: MonoBehaviour {


    public Button Ability1;
    public Image buttoMask; // The mask that creates the fill effect when the button is on cool down
    public Text coolDownTextDisplay;
    public float nextReadyTime; // Stores the next time the ability will be ready for you to use
    public float AbilityCoolDown = 5; // IMPORTANTE Stores the cool down time for your ability
    private float coolDownTimeLeft; // Stores the current amount of cool down time left for you to wait
    public float currentCooldown=5;
    void Start() {
        Ability1.interactable = false; // Disables the button ... remove this if something exists in your GUI script already that handles this
        
    }
    void Update() {
       
        if (currentCooldown <= 0) // Checks to see if enough time has passed so the ability can be used
            AbilityReady(); // Runs the ability is ready code below
        else
            CoolDown(); // Runs the ability is on cool down code below
    }
    void AbilityReady() {
        Ability1.interactable = true; // Makes the button able to be pressed
    }
    void CoolDown() {
        currentCooldown -= Time.deltaTime;
        // The label shows whole seconds: 2.6 left shows as "3".
        coolDownTextDisplay.text = Mathf.Round(currentCooldown).ToString();
        // The fill drains from 1 to 0: 2.5 of 5 seconds left gives 0.5.
        buttoMask.fillAmount = currentCooldown / AbilityCoolDown;
    }
    public void AbilityPress() {
        Ability1.interactable = false;
        currentCooldown = AbilityCoolDown;

    }
}
