/*
 * Runs a targeted barrage ability. Calling Shoot shows a cursor marker and arms the ability. The
 * next left click fixes a world target, restarts the cooldown and starts a coroutine that spawns
 * projectiles one after another toward that point. Upgrades read once in Start lower the cooldown,
 * set the shot count and choose the spawned prefab. Update drains the cooldown each frame, mirrors
 * it in a fill image and re-enables the button once it reaches zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FrozenAbility : MonoBehaviour
{
    GameObject prefab;
    public GameObject FrozenPrefab;
    public GameObject FrozenPrefabTimeMk1;
    public Transform firePoint;
    private Transform objetivo;
    public float fireRate = 0.8f;
    float nextFireTime = 0f;
    int currentAmmo;
    int maxAmmo;
    public float AbilityCoolDownStart = 3f;

    private Vector3 targetPosition;
    bool esperando = false;

    [Header("Ability UI Stuff")]
    public Button Ability1;
    float AbilityCoolDown;
    public Image abilityCoolDownImage;
    public GameObject AbilityMouse;
    public GameObject AbilityMouseFollow;
    public static ChequeoDeMejorasCompradas TechStatus;

    void Start()
    {


        targetPosition = firePoint.position;


        AbilityCoolDown = AbilityCoolDownStart;
        Ability1.interactable = false;

        /////TECH
        TechStatus = ChequeoDeMejorasCompradas.Instance;
        /////bajar cooldown
        if (TechStatus != null)
        {

            if (TechStatus.AbilityRechargeMk1 == 1)
            {
                // Lowers the starting cooldown by 10 seconds. With the default 3 it becomes -7,
                // which Update clamps to 0 on its first frame, so the button starts usable.
                AbilityCoolDown = AbilityCoolDown - 10;

            }

            Debug.Log("Esta levantando user data FROZEN" + TechStatus);

            /////bajar cooldown

            ////AMMO EXTRA SHOTS
            if (TechStatus.FrozenMk1 == 1)
            {
                maxAmmo = 7;

            }
            // Checked after Mk1, so owning both gives 13 shots. With neither, or with no upgrade
            // data, maxAmmo stays 0 and the barrage spawns nothing.
            if (TechStatus.FrozenMk2 == 1)
            {
                maxAmmo = 13;

            }

            ////AMMO EXTRA SHOTS

            ///EFFECTO CONGELACION CHUPETE
            if (TechStatus.FrozenMk2 == 0)
            {
                prefab = FrozenPrefab;

            }

            if (TechStatus.FrozenMk2 == 1)
            {
                prefab = FrozenPrefabTimeMk1;

            }

            ///EFFECTO CONGELACION CHUPETE
        }
        else
        {
            Debug.Log("No esta levantando user data FROZEN" + TechStatus);
        }
        /////TECH





        currentAmmo = maxAmmo;
    }

    // Update is called once per frame
    void Update()
    {
        // The fill runs from 1 right after use down to 0 when ready, so 1.5 of 3 seconds left
        // gives 0.5.
        abilityCoolDownImage.fillAmount = AbilityCoolDown / AbilityCoolDownStart;
        if (AbilityCoolDown > 0)
        {
            Ability1.interactable = false;
            AbilityCoolDown -= Time.deltaTime;
        }
        if (AbilityCoolDown < 0)
        {
            AbilityCoolDown = 0;
            Ability1.interactable = true;
        }

        // While armed, only the next left click sets the target. The cooldown restarts at that
        // click, not when Shoot was called.
        if (esperando == true)
        {

            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                AbilityMouseFollow.SetActive(false);
                esperando = false;
                AbilityCoolDown = AbilityCoolDownStart;
                targetPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Keeps the target in this object's z plane after the screen-to-world conversion.
                targetPosition.z = transform.position.z;

                AbilityMouse.transform.position = targetPosition;
                AbilityMouse.SetActive(true);
                StartCoroutine(shoot());


            }

        }

    }

    public void Shoot()
    {
     
        AbilityMouseFollow.SetActive(true);
        Debug.Log("esperando " + objetivo);
        esperando = true;
    }



    IEnumerator shoot()
    {


        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < maxAmmo; i++)
        {

            GameObject rocketGO = Instantiate(prefab, firePoint.position, firePoint.rotation);
            rocket Rocket = rocketGO.GetComponent<rocket>();
            if (Rocket != null)
            {
                Rocket.seek(targetPosition);
            }
            // A barrage lasts about 0.5 + shots × fireRate seconds, so 7 shots at 0.8 take 0.5 + 7
            // × 0.8 = 6.1 seconds.
            yield return new WaitForSeconds(fireRate);
            nextFireTime = Time.time + fireRate;
            currentAmmo--;
        }

        // The target marker stays visible until the wait after the last shot has ended.
        AbilityMouse.SetActive(false);

    }
     
    
    
    
    
    
    
    
    
    
    
}
