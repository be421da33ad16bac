/*
 * Drives a boss enemy that walks the shared Waypoints path, stops at each waypoint to spawn a
 * burst of minions around itself, attacks the Base on contact, and pays gold when killed. OnEnable
 * resets its state so an instance can be reused after it is deactivated. FixedUpdate moves it,
 * updates the health bar, and runs the melee timer. TakeDamage leads to Die, which deactivates it
 * after a delay. Reaching the last waypoint destroys it instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Boss1 : MonoBehaviour
{
    /// <summary>
    /// Current hit points. OnEnable resets this to startHealth, TakeDamage lowers it, and
    /// FixedUpdate shows it as a fraction of startHealth.
    /// </summary>
    private float health;

    [Header ("Enemy Attributes")]
    public float startHealth = 500;
    public float meleeDamage = 5;
    public float DoObjectDamage = 5;
    public float fireRate = 5;
    public float startSpeed = 1f;
    /// <summary>
    /// Current move speed. SpawnAbility sets it to 0 and restores startSpeed when it ends. It is
    /// also restored whenever a collision ends.
    /// </summary>
    private float speed = 1f;
    public int spawnNumber = 10;
    public int goldValue = 100;

    [Header("Enemy Spawn")]
    public GameObject[] enemies;
    public Vector3 spawnValues;
    private int randEnemy;
    /// <summary>
    /// True while SpawnAbility runs. FixedUpdate then sends the spawning trigger instead of the
    /// walking one.
    /// </summary>
    private bool isSpawning;

    [Header("Enemy Stuff")]
    public Image heathbar;
    public Transform firePoint;
    private Animator animator;

    private bool isDead;
    public bool isRangedUnit;
    public bool isFlyerUnit;

    [Header("Enemy Type")]
    public bool isMeleeUnit = true;
    /// <summary>
    /// Set while touching the Base. It gates the melee timer in FixedUpdate.
    /// </summary>
    private bool isAttacking;
    /// <summary>
    /// Seconds until the next melee hit. It is lowered on every FixedUpdate.
    /// </summary>
    private float fireCountDown = 2f;
    /// <summary>
    /// Delay before each spawned minion. It is re-rolled on every FixedUpdate to a value between
    /// 0.1 and 0.35 seconds.
    /// </summary>
    private float spawnRate;

    private Transform target;
    private int wavepointIndex = 0;


    private void OnEnable()
    {
        // OnEnable runs on every activation, so the counters and state are reset here. This
        // increment is matched by the decrement in KillOnAnimationEnd or GetNextWaypoint.
        WaveSpawner.EnemiesAlive++;
        isDead = false;
        wavepointIndex = 0;
        isSpawning = false;
        health = startHealth;
        speed = startSpeed;
        animator = GetComponent<Animator>();
        target = Waypoints.points[0];
        animator.SetTrigger("IsWalking");
    }
       
    public void TakeDamage(float damageAmount)
    {
        health -= damageAmount;

        // isDead makes Die run only once, even though health keeps dropping below zero on later
        // hits.
        if (health <= 0 && !isDead)
        {
            Die();
        }
    }
    void Die()
    {
        isDead = true;
        animator.SetTrigger("IsDead");
        StartCoroutine(KillOnAnimationEnd());
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("DamageableObject"))
        {
            DamageableObject objective = collision.GetComponent<DamageableObject>();

            if (objective != null && !objective.isDefence)
            {
                objective.TakeDamage(DoObjectDamage);
            }

            if (objective != null && objective.isDefence)
            {
                animator.SetTrigger("IsAttacking");
                objective.TakeDamage(DoObjectDamage);
            }
        }

        if (collision.CompareTag("Base"))
        {
            animator.SetTrigger("IsAttacking");
            if (collision.gameObject.tag == "Base")
            {
                isAttacking = true;
            }
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        speed = startSpeed;
        animator.SetTrigger("IsWalking");
    }

    private void FixedUpdate()
    {
        // For example, 250 health out of 500 gives a fill of 0.5.
        heathbar.fillAmount = health / startHealth;
        Vector2 dir = target.position - transform.position;
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the boss moves speed
        // units per second toward the current waypoint.
        transform.Translate(dir.normalized * speed * Time.deltaTime, Space.World);
        // Coming within 0.4 units counts as arriving. It advances the target and starts a spawn
        // burst, though GetNextWaypoint may already have destroyed the boss.
        if (Vector2.Distance(transform.position, target.position) <= 0.4f)
        {
            GetNextWaypoint();

            StartCoroutine(SpawnAbility());
        }
        if (speed >= 1 && isSpawning == false)
        {
            animator.SetTrigger("IsWalking");
        }
        if (isSpawning)
        {
            animator.SetTrigger("IsSpawning");
        }
        if (fireCountDown <= 0  && isAttacking)
        {
            MeleeAttack();
            // For example, a fireRate of 5 gives 0.2 seconds between hits on the Base.
            fireCountDown = 1f / fireRate;
        }

        fireCountDown -= Time.deltaTime;
        spawnRate = Random.Range(0.1f, 0.35f);
    }

    //Melee
    void MeleeAttack()
    {
        // The Base is found by searching the scene on every hit.
        Base @base = FindObjectOfType<Base>();
        @base.TakeDamageBase(meleeDamage);
    }

    void GetNextWaypoint()
    {
        // Passing the last waypoint destroys the boss without paying goldValue; it no longer
        // counts as alive.
        if (wavepointIndex >= Waypoints.points.Length - 1)
        {
            WaveSpawner.EnemiesAlive--;
            Destroy(gameObject);
            return;
        }
        wavepointIndex++;
        target = Waypoints.points[wavepointIndex];

    }
    IEnumerator SpawnAbility()
    { 

        isSpawning = true;
        speed = 0;

        for (int i = 0; i < spawnNumber; i++)
        {

            // Each wait uses whatever spawnRate FixedUpdate last rolled.
            yield return new WaitForSeconds(spawnRate);
            SpawnRandom();
        }

        yield return new WaitForSeconds(0.8f);
        // Each burst is one larger than the last: 10, then 11, then 12 with the default.
        spawnNumber += 1;
        speed = startSpeed;
        isSpawning = false;
    }

    private void SpawnRandom()
    {
            // The integer Random.Range excludes its upper bound, so this yields 0 and only
            // enemies[0] is spawned.
            randEnemy = Random.Range(0, 1);

            // With spawnValues.x = 100, x falls between -150 and 20, and y between -spawnValues.y
            // and spawnValues.y. The result is then offset by the boss's world position.
            var spawnPosision = new Vector3(Random.Range(-spawnValues.x - 50, spawnValues.x - 80),
                                            Random.Range(-spawnValues.y, spawnValues.y), 0.0f);

            Instantiate(enemies[randEnemy], spawnPosision + transform.
                TransformPoint(0,0,0), gameObject.transform.rotation);
    }

    IEnumerator KillOnAnimationEnd()
    {
        // Waits 1.958 seconds for the death animation. Deactivating rather than destroying lets
        // OnEnable reset the boss if it is enabled again.
        yield return new WaitForSeconds(1.958f);
        PlayerStats.Money += goldValue;
        WaveSpawner.EnemiesAlive--;
        WaveSpawnerSurvival.EnemiesAlive--;
        gameObject.SetActive(false);
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        // Shows the spawnValues box around the boss when it is selected in the editor.
        Gizmos.DrawWireCube(transform.position, spawnValues);
    }
}
