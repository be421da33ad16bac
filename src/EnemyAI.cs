/*
 * Moves an enemy left each physics step, lets it attack the base, buildings or from range, and
 * pays out money, gold and a kill when it dies. OnEnable resets its state and raises the alive
 * counters of both wave spawners, and Die lowers both again, so the enemy counts once per
 * activation. Trigger callbacks switch attacking, slowing and freezing on and off, and FixedUpdate
 * turns that state into melee hits, ranged shots, reloads and movement. On death the object is
 * deactivated rather than destroyed, so a later enable starts it fresh through OnEnable.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EnemyAI : MonoBehaviour
{
    [HideInInspector]
    public float health;
    [Header("Enemy Attributes")]
    public float startHealth = 500;
    public float meleeDamage = 5;
    public float fireRate = 5;
    /// <summary>
    /// Seconds until FixedUpdate attacks again. Melee resets it to 10/fireRate (fireRate 5 gives 2
    /// s), and ranged resets it to 1/fireRate (0.2 s).
    /// </summary>
    private float fireCountDown;
    public float ExplosionRadius;

    [Header("Animation Attack Times")]
    public float AnimationFireIn;
    public float AnimationFireOut;

    [Header("Ammo")]
    public float maxAmmo = 15;
    private float currentAmmo;
    public float reloadTime = 3;
    private bool isReloading;

    [Header("Enemy Type")]
    public bool isMeleeUnit = true;
    public bool isRangedUnit;
    public bool isFlyerUnit;
    public bool isExplosive;

    //spwan manager
    [Header("Enemy Setup")]
    public string RangePoint = "Range1";
    [HideInInspector]
    public float speed;
    [HideInInspector]
    public float slowSpeed = 2f;
    public float startSpeedmin = 0.2f;
    public float startSpeedmax = 0.2f;



    [Header("Enemy Stuff")]
    private SpriteRenderer m_SpriteRenderer;
    [Range(1, 20)]
    public float Mass;
    public GameObject[] DeathSprite;
    public Image heathbar;
    public GameObject bulletPrefab;
    public Transform firePoint;

    private Animator animator;
    public float inGameValue;

    [Header("Audio")]
    public string AudioDeathName;
    public Sound AudioAttack;
    public AudioSource AudioSource;
    int randDeathSpritesObj;

    //Gold Sys
    public int minGoldPay;
    public int maxGoldPay = 2;
    int gold_paid;

    //tech status
    public static ChequeoDeMejorasCompradas TechStatus;
    /// <summary>
    /// Money multiplier: 1, plus 0.2 for ONUBountymk1 and 0.3 for mk2, so both give 1.5.
    /// </summary>
    private float ONUPayUpgrade;

    //slower slow git good
    int SlowModificator = 2;
    bool isFreeze; 
    bool isAttacking;
    [HideInInspector]
    public bool isDead;
    DamageableObject building;
    private bool isColliding;
    [HideInInspector]
    public bool isActive;

    private void OnEnable()
    {
        isActive = true;
        isFreeze = false;
        isDead = false;
        isAttacking = false;
        currentAmmo = maxAmmo;
        health = startHealth;
        animator = GetComponent<Animator>();
        animator.SetTrigger("EnemyWalk");
        WaveSpawnerSurvival.EnemiesAlive++;
        WaveSpawner.EnemiesAlive++;
        // The float Random.Range includes both ends. The int call below excludes maxGoldPay, so
        // bounds of 0 and 2 pay 0 or 1 gold.
        speed = Random.Range(startSpeedmin, startSpeedmax);
        gold_paid = Random.Range(minGoldPay, maxGoldPay);

    }


    private void Start()
    {

        isActive = false;
        m_SpriteRenderer = GetComponent<SpriteRenderer>();

        speed = Random.Range(startSpeedmin, startSpeedmax);

        //meche tech status
        TechStatus = ChequeoDeMejorasCompradas.Instance;
        // Without tech data this stays 1, and the enemy pays its base value.
        ONUPayUpgrade = 1;
        if (TechStatus != null)
        {
            if (TechStatus.ONUBountymk1 == 1)
            {
                ONUPayUpgrade = ONUPayUpgrade + 0.20f;
            }

            if(TechStatus.ONUBountymk2 == 1)
            {
                ONUPayUpgrade = ONUPayUpgrade + 0.30f;

            }
        }
        else
        {
            Debug.Log("No esta levantando user data ONU MONEY" + TechStatus);
        }
    }

    public void TakeDamage(float damageAmount)
    {
        health = health - damageAmount;
        
        // Knockback to the right grows with damage and shrinks with Mass, so 120 damage at Mass 2
        // moves it 0.25 units.
        transform.Translate(Vector3.right * damageAmount / 240 / Mass);

        //if they die
        if (health <= 0 && !isDead)
        {
            isDead = true;
            isAttacking = false;
            Die();
        }
    }

    void FixedUpdate()
    {
        // For example, speed 0.2 with divisor 2 moves it 0.1 units per step.
        transform.Translate(Vector3.left * speed / SlowModificator);
        // Z is tied to y (y 5 gives z 1), so depth order follows height on screen.
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y * 0.2f);
     
        // This is cleared every step and set again by OnTriggerStay2D while a building still
        // overlaps, so flyer attack loops, which need isColliding, stop once it is left.
        isColliding = false;

        if(isFreeze == true)
        {
            ImFreeze();
        }

        //Gun Reload Section
        if (isReloading)
        {
            // While reloading, or when a reload starts, the step ends here, so the health bar and
            // fireCountDown are not updated in those steps.
            animator.SetTrigger("EnemyIdle");
            return;
        }
        else if (currentAmmo <= 0)
        {
            StartCoroutine(Reload());
            return;
        }
        else if (isAttacking)
        {
            // This branch hits the base, and for an explosive enemy that one hit is also its
            // death.
            if ((fireCountDown <= 0) && !isRangedUnit && !isDead)
            {
                MeleeAttackBASE();
                fireCountDown = 10f / fireRate;

                if (isExplosive)
                {
                    Die();
                    return;
                }
            }

            if ((fireCountDown <= 0) && !isRangedUnit && !isDead)
            {
                MeleeAttackDamageableObject(building);
                fireCountDown = 10f / fireRate;
            }

            // Ranged units only get here after reaching their range point, which sets isAttacking
            // in OnTriggerEnter2D.
            if ((fireCountDown <= 0) && isRangedUnit && !isDead)
            {
                StartCoroutine(RangeAttack());
                fireCountDown = 1f / fireRate;
            }

            //Update of Health Bar
        }

        heathbar.fillAmount = health / startHealth;
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the countdown falls in
        // seconds.
        fireCountDown -= Time.deltaTime;
    }

    private void OnTriggerEnter2D(Collider2D other) //Attack logic
    {
        // Melee units start hitting the base when they touch an object tagged Base. Ranged units
        // start at the trigger tagged with RangePoint, and waiter stops them after a random delay.
        if (!isRangedUnit && other.CompareTag("Base") && !isDead)
        {
            isAttacking = true;
        }

        if (isRangedUnit && other.CompareTag(RangePoint))
        {
            StartCoroutine(waiter());
            isAttacking = true;
        }
            //Comprobamos que el collider2D detecta uno con el tag:"DamageableObject"
            if (other.CompareTag("DamageableObject"))
            {
                DamageableObject building = other.GetComponent<DamageableObject>();

            //Explosión o daño de melee

            if (isExplosive)
            {
                // Explode already calls Die, so the isDead check below prevents a second Die.
                Explode(building);
                if(!isDead)
                {
                Die();
                }
                return;
            }
            else
            {

            //Comprobamos si el edificio no es nulo para ejecutar el ataque en corutina    
            if (!isColliding)
                    isColliding = true;

                // Defences get the loop that plays the attack animation and sound, while other
                // damageable objects are hit without them.
                if (building != null && building.isDefence && isColliding)
                {
                StartCoroutine(MeleeAttackDamageableObjectDefence(building));
                }
                else if(building != null && !building.isDefence)
                {
                    StartCoroutine(MeleeAttackDamageableObject(building));

                }
            }

            }

            if (other.CompareTag("SlowDown") && isFlyerUnit == false)
            {
                // Flyers ignore SlowDown areas.
                SlowModificator = 6;
                Debug.Log("im SlowingDown NOW!");
            }
        if (other.CompareTag("SlowDownTrap") )
        {
            Debug.Log("in Freezing!");
            // FixedUpdate calls ImFreeze every step while isFreeze is set, holding speed at 0
            // until OnTriggerExit2D unfreezes the enemy.
            isFreeze = true;
        }


    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("DamageableObject"))
        {
            isColliding = true;
        }
    }

    public void ImFreeze()
    {
        isFreeze = true;
        animator.SetTrigger("EnemyFreeze");
        speed = 0;
        SlowModificator = 20;
        isAttacking = false;
    }

    public void ImNOTFreeze()
    {
        isFreeze = false;
        animator.SetTrigger("EnemyWalk");
        speed = Random.Range(startSpeedmin, startSpeedmax);
        SlowModificator = 2;
    }


    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("SlowDownTrap"))
        {
            isColliding = false;
            isFreeze = false;
            ImNOTFreeze();

        }

        if (collision.CompareTag("SlowDown"))
        {
            isColliding = false;
            Debug.Log("im exit SlowingDown!");
            animator.SetTrigger("EnemyWalk");
            SlowModificator = 2;
        }

        // Leaving a building resumes walking only when fireCountDown has run out.
        if (collision.CompareTag("DamageableObject") && fireCountDown <= 0)
        {
            isColliding = false;
            animator.SetTrigger("EnemyWalk");
            SlowModificator = 2;
        }
    }

    //Ataques dependiendo del tipo de enemigo y objeto:

    public void MeleeAttackBASE()
    {
        animator.SetTrigger("EnemyAttack");
        // The base is looked up by type on every hit.
        Base @base = FindObjectOfType<Base>();
        @base.TakeDamageBase(meleeDamage);

        if(AudioAttack.name != null)
        {
            PlayAttackSound();
        }
        speed = 0;

    }

    public IEnumerator MeleeAttackDamageableObjectDefence(DamageableObject building)
    {


        if(isFlyerUnit == true)
        {

            // Each cycle lasts AnimationFireIn plus AnimationFireOut, with the damage in between,
            // so 0.5 s plus 0.5 s at meleeDamage 5 deals 5 per second. Flyers stop once they no
            // longer overlap the building, while ground units keep hitting until it is destroyed.
            while (building && isColliding == true)
            {
                animator.SetTrigger("EnemyAttack");
                Debug.Log("Enemy Attack Defence!");
                yield return new WaitForSeconds(AnimationFireIn);
                if (AudioAttack.name != null)
                {
                    PlayAttackSound();
                }

                building.TakeDamage(meleeDamage);
                yield return new WaitForSeconds(AnimationFireOut);
            }


        }
        else if(isFlyerUnit == false)
        {

            while (building)
            {
                animator.SetTrigger("EnemyAttack");
                yield return new WaitForSeconds(AnimationFireIn);
                if (AudioAttack.name != null)
                {
                    PlayAttackSound();
                }

                building.TakeDamage(meleeDamage);
                yield return new WaitForSeconds(AnimationFireOut);
            }
        }
        
        // This is reached once the building is destroyed (null under Unity's rules) or, for
        // flyers, once it is left.
        animator.SetTrigger("EnemyWalk");
    }

    public IEnumerator MeleeAttackDamageableObject(DamageableObject building)
    {

        

        if(isFlyerUnit == true)
        {
            //Se ocurre esto mientras el building no sea nulo y comprueba que:"isColliding == true"
            while (building && isColliding == true)
            {
                yield return new WaitForSeconds(AnimationFireIn);
                building.TakeDamage(meleeDamage);
                yield return new WaitForSeconds(AnimationFireOut);
            }


        }
        else if(isFlyerUnit == false)
        {

            while (building)
            {
                yield return new WaitForSeconds(AnimationFireIn);
                building.TakeDamage(meleeDamage);
                yield return new WaitForSeconds(AnimationFireOut);
            }
        }

    }

    /// <summary>
    /// Only objects tagged DamageableObject are handled. The attack loop starts and Die follows at
    /// once, and the deactivation about half a second later also ends that loop.
    /// </summary>
    public void Explode(DamageableObject building)
    {
     if(building.tag == "DamageableObject")
            {
                animator.SetTrigger("EnemyAttack");
            StartCoroutine(MeleeAttackDamageableObjectDefence(building));
            Debug.Log("BOOM! OBJECT");
            if (!isDead)
                {
                Die();
                }
            }
    }

    private IEnumerator RangeAttack()
    {
        animator.SetTrigger("EnemyAttack");
        yield return new WaitForSeconds(AnimationFireIn);
        if (AudioAttack.name != null)
        {

            PlayAttackSound();
        }
        // Bullets come from the shared pool by prefab name, and a shot costs one ammo whether or
        // not the pool returns a bullet.
        GameObject bulletGO =
        ObjectPooler.SharedInstance.GetPooledObject(bulletPrefab.name);
        currentAmmo--;

        if (bulletGO != null)
        {
            bulletGO.transform.position = firePoint.position;
            bulletGO.transform.rotation = firePoint.rotation;
            bulletGO.SetActive(true);
        }
        yield return new WaitForSeconds(AnimationFireOut);
    }





    //Condiciones del Enemigo cuando muere :,(
    void Die()
    {
        isFreeze = false;
        isActive = false;
        isDead = true;

        WaveSpawner.EnemiesAlive--;
        WaveSpawnerSurvival.EnemiesAlive--;

        if(AudioDeathName != null)
        {
            AudioManager.instance.Play(AudioDeathName);
        }
        animator.SetTrigger("EnemyDeath");

        // Rewards and deactivation wait in KillOnAnimationEnd so the death animation can start
        // first.
        StartCoroutine(KillOnAnimationEnd());
    }

    IEnumerator KillOnAnimationEnd()
    {
        
        isFreeze = false;
        yield return new WaitForSeconds(0.5f);
        // For example, inGameValue 10 with both bounty upgrades adds 15 money.
        PlayerStats.Money += (inGameValue * ONUPayUpgrade);
        GameManager.Gold = GameManager.Gold + gold_paid;
        GameManager.killCount++;
        yield return new WaitForSeconds(0.02f);
        // This int range gives 0 to 2, so DeathSprite needs at least three entries.
        randDeathSpritesObj = Random.Range(0, 3);
        Instantiate(DeathSprite[randDeathSpritesObj], this.transform.TransformPoint(0, 0, 0), gameObject.transform.rotation);
        yield return new WaitForSeconds(0.02f);
        // Deactivating rather than destroying lets the same object be enabled again, and OnEnable
        // then resets health, ammo and flags.
        gameObject.SetActive(false);
    }
    private IEnumerator waiter()
    {
        // This gives whole seconds from 0 to 4.
        int wait_time = UnityEngine.Random.Range(0, 5);
        yield return new WaitForSeconds(wait_time);

        this.speed = 0f;
    }

    private IEnumerator Reload()
    {
        // isReloading is set at once, so FixedUpdate starts no second Reload meanwhile.
        isReloading = true;
        yield return new WaitForSeconds(0.3f);
        animator.SetTrigger("EnemyIdle");
        // The total downtime is 0.3 s plus reloadTime.
        yield return new WaitForSeconds(reloadTime);
        currentAmmo = maxAmmo;
        isReloading = false;
    }

    void OnDrawGizmosSelected()
    {
        //Serv para mostrar el area de efecto
        Gizmos.color = Color.blue;

        Gizmos.DrawWireSphere(transform.position, ExplosionRadius);
    }

    void PlayAttackSound()
    {
        if (AudioSource)
        {
            AudioAttack.source = AudioSource;
            // Volume and pitch vary by up to half their variance in either direction, so volume 1
            // with variance 0.2 gives 0.9 to 1.1.
            AudioAttack.source.volume = AudioAttack.volume * (1f + Random.Range(-AudioAttack.volumeVariance / 2f, AudioAttack.volumeVariance / 2f));
            AudioAttack.source.pitch = AudioAttack.pitch * (1f + Random.Range(-AudioAttack.pitchVariance / 2f, AudioAttack.pitchVariance / 2f));
            AudioAttack.source.Play();
        }
    }
}
