/*
 * Runs a timed turret that beams the nearest object tagged enemyTag. On enable it refills ammo,
 * polls for targets every 0.1 s through UpdateTarget, sets its lifetime from the
 * ChequeoDeMejorasCompradas singleton and schedules its own destruction. Update then fires the
 * laser on every frame a target is in range, spending one ammo per frame and reloading for
 * reloadTime when ammo runs out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShootDownBullets : MonoBehaviour
{
    private Transform target;
    private EnemyBullet2 targetEnemy;

    [Header("Bullets (Default)")]
    public float fireRate = 1.0f;
    public float fireCountDown;

    [Header("RELOADING ARMA")]
    public float maxAmmo = 15f;
    public float reloadTime = 3f;
    private float currentAmmo;
    private bool isReloading;

    [Header("Laser")]
    public bool useLaser = false;
    public LineRenderer lineRenderer;
    public ParticleSystem impactEffect;
    public int damageOverTime = 30;
    public GameObject bulletPrefab;
    public Transform firePoint;
    public AudioSource Laserattack;

    public float range = 15f;
    [Header("Setup")]
    public string enemyTag = "EnemyBullet";

    [Header("Time")]
    public float timeInactive = 30f; //tiempo de vida del mecha ataque

    //Ya no en shop
    public static ChequeoDeMejorasCompradas TechStatus;

    void OnEnable(){
        TechStatus = ChequeoDeMejorasCompradas.Instance;
        currentAmmo = maxAmmo;
        // Starts at once and repeats every 0.1 s, so target and targetEnemy can lag the scene by
        // up to that long.
        InvokeRepeating("UpdateTarget", 0f, 0.1f);
        // Must run before DeSpawn starts, because WaitForSeconds reads timeInactive only when it
        // is created.
        LifeSpawn();
        StartCoroutine(DeSpawn());
        
    }

    public void LifeSpawn()
    {
        TechStatus = ChequeoDeMejorasCompradas.Instance;
        // A DronesBatteryMk1 of 0 gives 20 s and 1 gives 40 s; any other value keeps the
        // Inspector's timeInactive.
        if (TechStatus.DronesBatteryMk1 == 0){timeInactive = 20f;}
        if (TechStatus.DronesBatteryMk1 == 1){timeInactive = 40f;}
        
        
    }

    IEnumerator DeSpawn(){
        yield return new WaitForSeconds(timeInactive);
        Destroy(gameObject);
    }

    void UpdateTarget()
    {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag(enemyTag);
        float shortestDistance = Mathf.Infinity;
        GameObject nearestEnemy = null;
        foreach (GameObject enemy in enemies)
        {
            float distanceToEnemy = Vector3.Distance(transform.position, enemy.transform.position);
            // The strict less-than keeps the first of several equally near objects.
            if (distanceToEnemy < shortestDistance)
            {
                shortestDistance = distanceToEnemy;
                nearestEnemy = enemy;
            }
        }

        // Only the nearest object is tested against range, since every other object is at least as
        // far away.
        if (nearestEnemy != null && shortestDistance <= range)
        {
            target = nearestEnemy.transform;
            targetEnemy = nearestEnemy.GetComponent<EnemyBullet2>();
        }
        else
        {
            target = null;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (target == null)
        {
            if (useLaser)
            {
                if (lineRenderer.enabled)
                {
                    lineRenderer.enabled = false;
                    Laserattack.Stop();
                    impactEffect.Stop();
                }
                
            }
            return;
        }

        // While a reload runs, the beam and its effects are switched off each frame until Reload
        // clears the flag.
        if (isReloading)
        {
            {
                lineRenderer.enabled = false;
                if (Laserattack != null) {Laserattack.Stop();}
                if (impactEffect != null) {impactEffect.Stop();}
                return;
            }
        }
        if (currentAmmo <= 0)
        {
            // Reload sets isReloading before yielding, so the next frame returns at the check
            // above instead of starting a second reload.
            StartCoroutine(Reload());
            return;
        }
        else if (target != null)
        {
            impactEffect.Play();
            Laser();
            impactEffect.transform.position = target.position;
        }else if (impactEffect != null){impactEffect.Stop();}
    }

    void Laser()
    {
        // Ammo counts frames of beam, so 15 ammo lasts 15 frames whatever the frame rate.
        currentAmmo--;
        // Damage scales with frame time, so a damageOverTime of 30 deals about 30 per second of
        // beam.
        targetEnemy.GetComponent<EnemyBullet2>().TakeDamage(damageOverTime * Time.deltaTime);

        // The sound and effects start only on the frame the beam turns on; later frames just move
        // its ends.
        if (!lineRenderer.enabled)
        {
            lineRenderer.enabled = true;
            Laserattack.Play();
            impactEffect.Play();
        }

        lineRenderer.SetPosition(0, firePoint.position);
        lineRenderer.SetPosition(1, target.position);

        //Efectos, Particlesy Sounds
        impactEffect.transform.position = target.position;


    }
        IEnumerator Reload()
    {
        isReloading = true;
        yield return new WaitForSeconds(reloadTime);
        currentAmmo = maxAmmo;
        isReloading = false;
    }



    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(transform.position, range);
    }
}
