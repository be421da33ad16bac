/*
 * Fires bursts of 2D projectiles. Update starts the shoot coroutine on a Fire1 press once
 * nextFireTime has passed. The burst launches maxAmmo shots fireRate seconds apart and spends one
 * ammo after each wait. At zero ammo Update starts Reload, which blocks firing for reloadTime and
 * then refills.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ProyectileAbility : MonoBehaviour
{
    public Rigidbody2D projectile;
    public Transform bulletSpawn;
    public float projectileForce = 500;
    public float fireRate = 0.8f;
    private float nextFireTime;
    public GameObject misileLauncher;
    public int maxAmmo = 5;
    private int currentAmmo;
    public float reloadTime = 3f;
    private bool isReloading;
    private bool isReady;
    private bool onAbilityTogglee;

    public Image abilityTime;
   
    void Start()
    {
        currentAmmo = maxAmmo;
    }

    void OnEnable()
    {
        // Deactivating the object stops its coroutines, so a reload cut short would otherwise
        // leave isReloading true and block Update.
        isReloading = false;
    }

    void Awake()
    {
         
    }

    public void onAbilityToggle(bool active)
    {
        Debug.Log("onAbilityToggle");

        if (isReady)
        {
            Update();
        }



    }
    void Update()
    {


        if (isReloading)
        {
            return;
        }


        if (currentAmmo <= 0)
        {
            // Reload sets isReloading before its first yield, so later frames return above instead
            // of starting another reload.
            StartCoroutine(Reload());
            return;
        }

        if (Input.GetButtonDown("Fire1") && Time.time > nextFireTime)
        {
            Debug.Log("Fire1");
            StartCoroutine(shoot());
        }
    }

    /// <summary>
    /// nextFireTime is pushed on before each wait, so a click during the burst starts no second one.
    /// </summary>
    IEnumerator shoot()
    {
        // The loop runs maxAmmo times whatever currentAmmo holds; with 5 shots and a fireRate of
        // 0.8, the burst lasts 4 s and leaves ammo at 0, which triggers the reload.
        for (int i = 0; i < maxAmmo; i++)
        {
            var cloneRb = Instantiate(projectile, bulletSpawn.position, Quaternion.identity);
            // In 2D the shot flies along the spawn point's right, as Shoot fires.
            cloneRb.AddForce(bulletSpawn.transform.right * projectileForce);
            nextFireTime = Time.time + fireRate;
            yield return new WaitForSeconds(fireRate);
            currentAmmo = currentAmmo - 1;
            
        }
        yield return new WaitForSeconds(1);
    }

    IEnumerator Reload()
    {
        isReloading = true;
        Debug.Log("Realoading Ability");

        yield return new WaitForSeconds(reloadTime);
        currentAmmo = maxAmmo;
        isReloading = false;
        Debug.Log("Realoading Ability Complete");
    }
}
