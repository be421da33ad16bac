using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps Ability1 disabled from Start until Update sees Time.time pass AbilityCoolDown, and
/// AbilityPress disables it again.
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
       
        if (Time.time > AbilityCoolDown) // Checks to see if enough time has passed so the ability can be used
            AbilityReady(); // Runs the ability is ready code below
        else
            CoolDown(); // Runs the ability is on cool down code below
    }
    void AbilityReady() {
        Ability1.interactable = true; // Makes the button able to be pressed
    }
    void CoolDown() {
        AbilityCoolDown = AbilityCoolDown -= Time.deltaTime;
        // The label shows whole seconds: 2.6 left shows as "3".
        var round = Mathf.Round(AbilityCoolDown);
        coolDownTextDisplay.text = round.ToString();
        // With both values at 5 the fill starts at 1 (5 / 5).
        buttoMask.fillAmount = currentCooldown / AbilityCoolDown;
    }
    public void AbilityPress() {
        Ability1.interactable = false;
        

    }
}
