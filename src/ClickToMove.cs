/*
 * Runs a two-step targeted rocket ability. Shoot shows the cursor follower and arms targeting. The
 * next left click in Update turns the cursor into a world point, restarts the cooldown, places the
 * AbilityMouse marker there and starts the shoot coroutine. That coroutine waits half a second,
 * then launches maxAmmo rockets from firePoint, one every fireRate seconds, each told to seek the
 * clicked point, and finally hides the marker. Update also drains the cooldown and keeps Ability1
 * disabled until it reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ClickToMove : MonoBehaviour
{
    public GameObject rocketPrefab;
    public Transform firePoint;
    Transform objetivo;
    public float fireRate = 0.8f;
    private float nextFireTime = 0f;
    private int maxAmmo = 2;
    private int currentAmmo;

    private Vector3 targetPosition;

    bool esperando;

    [Header("Ability UI Stuff")]

    public Button Ability1;
    private float AbilityCoolDown;
    public float AbilityCoolDownStart = 3;
    public Text coolDownTextDisplay;
    public Image abilityCoolDownImage;
    public GameObject AbilityMouse;
    public GameObject AbilityMouseFollow;
    public static ChequeoDeMejorasCompradas TechStatus;
    // Start is called before the first frame update
    void Start()
    {
        targetPosition = firePoint.position;
        AbilityCoolDown = AbilityCoolDownStart;

        Ability1.interactable = false; // Disables the button ... remove this if something exists in your GUI script already that handles this

        TechStatus = ChequeoDeMejorasCompradas.Instance;
        if (TechStatus != null)
        {

            if (TechStatus.AbilityRechargeMk1 == 1)
            {
                // With a start of 3 this makes the first value -7. The first Update clamps it to
                // 0, so the button is ready immediately instead of after 3 seconds.
                AbilityCoolDown -= 10;
            }
            if (TechStatus.Misilesmk1 == 1)
            {
                // The salvo is 2 rockets at base, 4 with Misilesmk1, 5 with Misilesmk2 and 7 with
                // both.
                maxAmmo += 2;
            }

            if (TechStatus.Misilesmk2 == 1)
            {
                maxAmmo += 3;
            }

        }
        else
        {
            Debug.Log("No esta levantando user data MISILES" + TechStatus);
        }

        currentAmmo = maxAmmo;
        Debug.Log(" MISILES Ammo  curr" + currentAmmo + " max" + maxAmmo);
    }

    // Update is called once per frame
    void Update()
    {
        abilityCoolDownImage.fillAmount = AbilityCoolDown / AbilityCoolDownStart;
        if (AbilityCoolDown > 0)
        {
            Ability1.interactable = false;
            coolDownTextDisplay.text = Mathf.Round(AbilityCoolDown).ToString();
            AbilityCoolDown -= Time.deltaTime;
        }

        if (AbilityCoolDown < 0)
        {
            AbilityCoolDown = 0;
            Ability1.interactable = true;
            coolDownTextDisplay.text = "Ready";
        }

        // Only Shoot sets esperando and this block clears it, so only the first left click after
        // Shoot fires a salvo.
        if (esperando && Input.GetKeyDown(KeyCode.Mouse0))
        {
            AbilityMouseFollow.SetActive(false);
            esperando = false;
            AbilityCoolDown = AbilityCoolDownStart;
            targetPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // ScreenToWorldPoint keeps the camera's depth. Resetting z puts the marker and the
            // target in this object's plane.
            targetPosition.z = transform.position.z;
            AbilityMouse.transform.position = targetPosition;
            AbilityMouse.SetActive(true);
           
            StartCoroutine(shoot());
        }
    }

    public void Shoot()
    {
        AbilityMouseFollow.SetActive(true);
        esperando = true;
      

        
        
    }
    IEnumerator shoot()
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < maxAmmo; i++)
        {
            GameObject rocketGO = Instantiate(rocketPrefab, firePoint.position, firePoint.rotation);
           rocket Rocket = rocketGO.GetComponent<rocket>();
           if (Rocket != null)
            {
                // Each rocket gets targetPosition as it reads when that rocket is spawned.
                Rocket.seek(targetPosition);
            }


            yield return new WaitForSeconds(fireRate);
            nextFireTime = Time.time + fireRate;
            currentAmmo--;
        }
        AbilityMouse.SetActive(false);


    }

}
