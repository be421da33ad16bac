/*
 * Drives a unit that advances along its local right, picks the nearest tagged enemy within range
 * and attacks it with a continuous laser or with pooled bullets. UpdateTarget refreshes the shared
 * target every 0.2 seconds, FixedUpdate moves the unit, sets animation triggers and fires, and the
 * Shoot and Reload coroutines change the ammo count and the reloading flag that FixedUpdate checks
 * on each step. The object destroys itself timeInactive seconds after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TankAi : MonoBehaviour
{
    [Header ("Turret Attributes")]
    public float range = 15f;
    private Transform target;
    private EnemyAI targetEnemy;
    private Boss1 targetEnemyBoss;

    [Header("Bullets (Default)")]
    public float fireRate = 1f;
    public bool isAirUnit;
    /// <summary>
    /// Seconds until the next bullet; reset to 1/fireRate after each shot, so a fireRate of 2 gives
    /// a shot every 0.5 seconds.
    /// </summary>
    public float fireCountDown;

    [Header("RELOADING ARMA")]
    public float maxAmmo = 15f;
    private float currentAmmo;
    private bool isReloading;
    public float reloadTime = 3f;

    [Header("Animation Attack Times")]
    public float AnimationFireIn;
    public float defaultSpeed = 2f;
    float speed;
    bool isMoving;
    public AudioSource tankMove;
    bool iscolliding;

    [Header("Laser")]
    public bool useLaser;
    public LineRenderer lineRenderer;
    public ParticleSystem impactEffect;
    public int damageOverTime = 30;
    public float slowAmount = 0.5f;

    public GameObject bulletPrefab;
    public Transform firePoint;
    Animator animator;

    [Header("Setup")]
    public string enemyTag = "Enemy";

    public float timeInactive;
    public float thrust;
    float randomTrust;
    float forceY = 0.2f;
    public Rigidbody2D rb;

    int UpOrDown;
    bool goDown;
    bool goUp;

    void Start()
    {
        StartCoroutine(DeSpawn());
        speed = defaultSpeed;
        currentAmmo = maxAmmo;
        animator = GetComponentInChildren<Animator>();

        // Polls for targets five times a second rather than on every physics step.
        InvokeRepeating("UpdateTarget", 0f, 0.2f);

        
        UpOrDown = Random.Range(0, 2);

        randomTrust = Random.Range(thrust, thrust + 1.2f);

        rb = GetComponent<Rigidbody2D>();
        iscolliding = false;
    }

    IEnumerator DeSpawn()
    {
        yield return new WaitForSeconds(timeInactive);

        Destroy(gameObject);
        gameObject.SetActive(false);
    }

    void UpdateTarget()
    {
        // Picks the closest object with enemyTag; on a tie the first one found is kept because the
        // comparison is strict. With no enemies, or with the nearest one farther away than range,
        // target becomes null and FixedUpdate falls back to moving and reloading.
        GameObject[] enemies = GameObject.FindGameObjectsWithTag(enemyTag);
        float shortestDistance = Mathf.Infinity;
        GameObject nearestEnemy = null;
        foreach (GameObject enemy in enemies)
        {
            float distanceToEnemy = Vector3.Distance(transform.position, enemy.transform.position);

            if (distanceToEnemy < shortestDistance)
            {
                shortestDistance = distanceToEnemy;
                nearestEnemy = enemy;
            }
        }

        if (nearestEnemy != null && shortestDistance <= range)
        {
            target = nearestEnemy.transform;
            targetEnemy = nearestEnemy.GetComponent<EnemyAI>();
        }
        else
        {
            target = null;
        }
    }


    private void FixedUpdate()
    {
        // Translate works in local space, so the unit moves along its own right axis by speed/15
        // per physics step: 2/15 ≈ 0.13 units at defaultSpeed.
        transform.Translate(Vector3.right * speed/15);


        // z follows y (y = 5 gives z = 1), so units lower on screen get a smaller z.
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y * 0.2f);

        if(speed != 0)
        {
            isMoving = true;
            animator.SetTrigger ("IsWalking");
        }
        else
        {
            isMoving = false;
            animator.SetTrigger ("isIdle");
        }

        if(isReloading)
        {
            return;
        }

        if(currentAmmo <= 0f)
        {
            StartCoroutine(Reload());
            return;
        }

        if (target == null)
        {
            speed = defaultSpeed;

            if (useLaser)
                if (lineRenderer.enabled)
                {
                    lineRenderer.enabled = false;
                    impactEffect.Stop();
                }

            // With no target the unit refills its ammo; Reload sets isReloading before its first
            // wait, so the check above stops a second reload from starting on the next step.
            StartCoroutine(Reload());
            return;
        }

        else if(useLaser)
        {
            Laser();
        }
        else
        {
            if (fireCountDown <= 0f)
            {
                // While firing, a ground unit backs off at -0.5 (about -0.03 units per step) and
                // an air unit slows to two thirds of defaultSpeed; speed returns to its default
                // only once the target is lost.
                if (!isAirUnit)
                {
                    speed = -0.5f;
                }
                if (isAirUnit)
                {
                    speed = defaultSpeed / 1.5f;

                }

                StartCoroutine(Shoot());
                animator.SetTrigger ("isIdle");
                fireCountDown = 1f / fireRate;
            }
            fireCountDown -= Time.deltaTime;
        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        var building = other.GetComponent<DamageableObject>();

        if (!isAirUnit)
        {
            if (other.CompareTag("DamageableObject") && building.isDefence)
            {
                iscolliding = true;
            }

            if (other.CompareTag("Trap"))
            {
                iscolliding = true;
            }

            if(other.CompareTag ("UnitsUpLimit"))
            {
                goDown = true;

            }

            if (other.CompareTag("UnitsDownLimit"))
            {
                goUp = true;
            }
        }
        else
        {
            iscolliding = false;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // Leaving any trigger clears all three flags, even if the unit is still inside another
        // one.
        iscolliding = false;
        goDown = false;
        goUp = false;
    }

    IEnumerator RedirectUp()
    {
        if (!isAirUnit)
        {
            rb.AddForce(transform.up * thrust);
            yield return new WaitForSeconds(0.7f);
            rb.AddForce(transform.up * 0);
        }
    }

    void Laser()
    {
        // Damage scales with the step length, so damageOverTime is a rate per second: 30 at a 0.02
        // s step gives 0.6 per step.
        EnemyAI enemy = target.GetComponent<EnemyAI>();
        if (enemy != null)
            enemy.TakeDamage(damageOverTime * Time.deltaTime);
        Boss1 boss = target.GetComponent<Boss1>();
        if (boss != null)
            boss.TakeDamage(damageOverTime * Time.deltaTime);

        animator.SetTrigger ("isAttaking");

        // The beam and impact particles start only on the first laser step; FixedUpdate turns them
        // off once the target is lost.
        if (!lineRenderer.enabled)
        {
            lineRenderer.enabled = true;
            impactEffect.Play();
        }

        lineRenderer.SetPosition (0, firePoint.position);
        lineRenderer.SetPosition (1, target.position);
        impactEffect.transform.position = target.position;
    }

    IEnumerator Shoot()
    {
        animator.SetTrigger ("isAttaking");
        AudioManager.instance.Play("TankFire");
        // Ammo is spent as the shot starts, before the AnimationFireIn delay, and stays spent even
        // if the pool returns no bullet.
        currentAmmo--;
        yield return new WaitForSeconds(AnimationFireIn);
        
        // The pool is looked up by the prefab's name, and the bullet seeks whatever target holds
        // after the delay.
        GameObject bulletGO = ObjectPooler.SharedInstance.GetPooledObject(bulletPrefab.name);
        if (bulletGO != null)
        {
            bulletGO.transform.position = firePoint.position;
            bulletGO.transform.rotation = firePoint.rotation;
            bulletGO.SetActive(true);
            Bullet bullet = bulletGO.GetComponent<Bullet>();

            if (bullet != null)
                bullet.seek(target);
        }
    }

    IEnumerator Reload()
    {
        // With the defaults the unit fires 15 shots, then waits 3 seconds before ammo returns to
        // maxAmmo.
        isReloading = true;
        yield return new WaitForSeconds (reloadTime);
        currentAmmo = maxAmmo;
        isReloading = false;        
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(transform.position, range);
    }
}
