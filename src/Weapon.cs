/*
 * Handles the player's hitscan gun. Start loads damage, fire rate and ammo from userData.Instance
 * and subscribes to the deploy menu toggle, which disables this component and ArmRotation while
 * the menu is open. Each Update holds while a reload runs, starts a reload on R or on empty ammo,
 * or fires. Shoot raycasts from firePoint toward the mouse, spends one ammo, plays throttled
 * muzzle effects and damages any EnemyAI or Boss1 it hits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class Weapon : MonoBehaviour
{
    public static Weapon instance;

    public static int ammo;
    public float StopingPower = 400f;
    [Header("COSMETICS")]
    public Transform BulletTrailPrefab;
    public Transform MuzzeflashPrefab;
    public float Range = 500f;
    public GameObject hitParticles;
    public float shotLength = 2f;
    [Header("CamShake")]
    public bool Shake = true;
    public float camShakeAmt = 0.1f;
    private float effectSpawnRate = 10f;

    [Header("PARAMETROS ARMA")]
    public float OdinFireRate;
    public float OdinDamage;
    public LayerMask whatToHit;

    [Header("RELOADING ARMA")]
    public float OdinMaxAmmo = 15f;
    public float reloadTime = 3f;
    public Image reloadingBar;
    private float currentAmmo;
    private float timeToSpawnEffect;
    private float timeToFire;
    private Animator animator;
    private bool isShooting = false;
    private bool isReloading = false;

    public Transform firePoint;
    private CameraShake camShake;

    public PlayerStatistics localPlayerData = new PlayerStatistics();
    
    private void Awake()
    {
        if (instance == null)
        {
            // Only the first Weapon to wake becomes instance; later ones still run but are not
            // published.
            instance = this;
        }

        animator = GetComponentInParent<Animator>();

        if (firePoint == null)
        {
            Debug.LogError("No firePoint? WHAT?!");
        }
    }

    void Start()
    {
        GameMaster.gm.onToggleDeployMenu += onUpgradeMenuToggle;
        // These userData values replace whatever the Inspector set, and currentAmmo starts full
        // from them.
        OdinDamage = userData.Instance.OdinDamage;
        OdinFireRate = userData.Instance.OdinFireRate;
        OdinMaxAmmo = userData.Instance.OdinAmmo;
        currentAmmo = OdinMaxAmmo;

        camShake = GameMaster.gm.GetComponent<CameraShake>();
        if (camShake == null)
        {
            Debug.LogError("No camShake en Game Master, Gm object");
        }
    }

    /// <summary>
    /// GetComponent&lt;Weapon&gt;() finds this same component, so opening the menu stops Update and
    /// closing it restores it; ArmRotation is optional.
    /// </summary>
    void onUpgradeMenuToggle(bool active)
    {
        //Para desactivar el script del Arma y melee en caso de que se abra el upgrade menu
        GetComponent<Weapon>().enabled = !active;
        ArmRotation armRotation = GetComponent<ArmRotation>();
        if (armRotation != null)
        {
            armRotation.enabled = !active;
        }
    }

    void onAbilityToggle(bool active)
    {
        //Para desactivar el script del Arma y melee en caso de que se abra el Ability Menu
        GetComponent<Weapon>().enabled = !active;
        ArmRotation armRotation = GetComponent<ArmRotation>();
        if (armRotation != null)
        {
            armRotation.enabled = !active;
        }
    }


    void Update()
    {
        if (isReloading == false)
        {
            animator.SetTrigger("isIdle");
        }
        // Acts as an if: while a reload runs, each frame re-sets the reload trigger and returns,
        // so R, the game-over check, firing and the ammo bar are all skipped.
        while (isReloading == true)
        {
            animator.SetTrigger("isReloading");
            return;
        }
        // R starts a reload whenever none is running, even with a full magazine.
        if (Input.GetKeyDown(KeyCode.R))
        {
            animator.SetTrigger("isReloading");
            AudioManager.instance.Play("ReloadingPlayer");
            StartCoroutine(Reload());
        }

        // Checked after the R key, so R still works on the frame the game ends; afterwards this
        // component stays disabled.
        if (GameManager.GameIsOver)
        {
            this.enabled = false;
            return;
        }

        if (currentAmmo <= 0)
        {
            AudioManager.instance.Play("ReloadingPlayer");
            StartCoroutine(Reload());
            return;
        }

        // A fire rate of 0 means one shot per click; any other value lets Fire1 be held down.
        if (OdinFireRate == 0)
        {
            if (Input.GetButtonDown("Fire1"))
            {
                Shoot();
            }

        }
        else
        {
            if (Input.GetButton("Fire1") && Time.time > timeToFire)
            {
                // Shots are spaced 1 / OdinFireRate seconds apart, e.g. 0.25 s at a rate of 4.
                timeToFire = Time.time + 1 / OdinFireRate;
                AudioManager.instance.Play("SniperShoot");
                Shoot();
            }
        }
        // Frames that returned early leave the bar at its last value; 9 of 15 rounds fills it to
        // 0.6.
        reloadingBar.fillAmount = currentAmmo / OdinMaxAmmo;
    }

    void Shoot()
    {
        isShooting = true;

        //reproducir animacion cuando el arma disparo
        animator.SetTrigger("IsAttacking");

        Vector2 mousePosition = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
        Vector2 firePointPosition = new Vector2(firePoint.position.x, firePoint.position.y);
        // The direction is the mouse's world point minus firePoint, so the ray aims at the cursor,
        // stops at Range and hits only whatToHit layers.
        RaycastHit2D hit = Physics2D.Raycast(firePointPosition, mousePosition - firePointPosition, Range, whatToHit);
        camShake.Shake(camShakeAmt, 0.1f);



        //Spawning like FIRERATE
        if (Time.time >= timeToSpawnEffect)
        {
            // With an effectSpawnRate of 10, muzzle effects appear at most once per 0.1 s, however
            // fast the gun fires.
            Effect();
            timeToSpawnEffect = Time.time + 1 / effectSpawnRate;
        }

        // Ammo is spent whether or not the ray hits.
        currentAmmo--;

        if (hit.collider != null)
        {
            StartCoroutine(ShootEffect());
            
            EnemyAI enemy = hit.collider.GetComponent<EnemyAI>();
            if (enemy != null)
            {
                enemy.TakeDamage(OdinDamage);

            }

            // Both components are checked on the same collider, so a collider carrying both takes
            // damage twice.
            Boss1 boss = hit.collider.GetComponent<Boss1>();
            if (boss != null)
            {
                boss.TakeDamage(OdinDamage);

            }
        }

    }

    void Effect()
    {
        Transform clone = Instantiate(MuzzeflashPrefab, firePoint.position, firePoint.rotation);
        // Parented so the flash follows firePoint; it gets a random scale from 0.09 to 0.2 and is
        // destroyed after 0.01 s, while the trail copy is not destroyed here.
        clone.parent = firePoint;
        float size = Random.Range(0.09f, 0.2f);
        clone.localScale = new Vector3(size, size, size);
        Instantiate(BulletTrailPrefab, firePoint.position, firePoint.rotation);
        Destroy(clone.gameObject, 0.01f);
        
    }


    public void ReloadButton()
    {
        // Like R, the button does nothing while a reload runs.
        if (isReloading)
        {
            return;
        }
        AudioManager.instance.Play("ReloadingPlayer");
        StartCoroutine(Reload());
    }
    IEnumerator Reload()
    {
        isShooting = false;
        isReloading = true;
        Debug.Log("Reloading");
        yield return new WaitForSeconds(reloadTime);
        currentAmmo = OdinMaxAmmo;
        isReloading = false;
    }

    IEnumerator ShootEffect()
    {
        yield return shotLength;
    }

    /// <summary>
    /// Works like Shoot without the camera shake, and also pushes a hit rigidbody along the
    /// negative hit normal with StopingPower.
    /// </summary>
    void ShootPiercing()
    {
        isShooting = true;

        //reproducir animacion cuando el arma disparo
        animator.SetTrigger("IsAttacking");

        Vector2 mousePosition = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
        Vector2 firePointPosition = new Vector2(firePoint.position.x, firePoint.position.y);
        RaycastHit2D hit = Physics2D.Raycast(firePointPosition, mousePosition - firePointPosition, Range, whatToHit);

        //Spawning like FIRERATE
        if (Time.time >= timeToSpawnEffect)
        {
            Effect();
            timeToSpawnEffect = Time.time + 1/ effectSpawnRate;
        }

        currentAmmo--;

        if (hit.collider != null)
        {
            StartCoroutine(ShootEffect());

            EnemyAI enemy = hit.collider.GetComponent<EnemyAI>();
            if (enemy != null)
            {
                enemy.TakeDamage(OdinDamage);

            }

            Boss1 boss = hit.collider.GetComponent<Boss1>();
            if (boss != null)
            {
                boss.TakeDamage(OdinDamage);

            }

            if (hit.rigidbody != null)
            {
                hit.rigidbody.AddForce(-hit.normal * StopingPower);
            }
        }
    }
}
