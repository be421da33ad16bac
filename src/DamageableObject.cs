/*
 * Gives a building or unit health, an optional regenerating shield and an armor divisor, and
 * removes it when health runs out. Start reads the purchased upgrades from the
 * ChequeoDeMejorasCompradas singleton before Armor needs them, then fills health and shield.
 * FixedUpdate refreshes the bars and regenerates the shield. TakeDamage drains the shield first
 * and then health, and calls Die once, which picks a death sequence from the cosmetic flags.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DamageableObject : MonoBehaviour
{
    private float health;
    public float startHealth = 100;

    [Header("Type")]
    public bool isDefence = true;

    public bool isUnit = false;
    public string UnitName;
    /// <summary>
    /// Every incoming hit is divided by this value, which stays 1 unless Armor raises it.
    /// </summary>
    private float armor = 1;

    [Header("Shield")]
    public float baseShield;
    public float startShield = 500;
    public float baseShieldRegen = 1;
    public float baseShieldMax = 1000;

    [Header("Cosmetics VFX")]
    public bool hasAnimation = false;
    public bool hasVFX = false;
    public bool hasAudio = false;
    public bool HasShield = false;
    private bool isdead = false;


    [Header("Cosmetics")]
    public GameObject DamageEffect;
    public GameObject DamageEffectSpawn;
    public Image healthBar;
    public Image shieldbar;

    [Header("Armado")]

    private Animator animador;
    public string AnimationDeathName;
    public Collider2D rigi;

    //audio setup
    [Header("Timming")]
    public float waitAudioToAnim = 2;
    public float waitAnimToFX = 2;
    public float DuracionFX = 2;
    [Header("Audio")]
     public int ArraySize = 3;
    public AudioClip[] DeathSound;
    private AudioSource death;

    public static ChequeoDeMejorasCompradas TechStatus;



    void Start()
    {
        // This must come before Armor, which reads TechStatus.
        TechStatus = ChequeoDeMejorasCompradas.Instance;
        Armor();

        health = startHealth;

        baseShield = startShield;

        isdead = false;

        if(hasAnimation)
        {
            animador = GetComponent<Animator>();
        }

        if(hasAudio)
        {
            death = GetComponent<AudioSource>();
        }
    }


    public void Armor()
    {
        // An upgraded tank takes 1/2.7 of each hit, so 27 damage removes 10.
        if (isUnit && UnitName == "Tank" && TechStatus.TanksArmorMk1 == 1)
        {
            armor = 2.7f;
        }


    }
    void FixedUpdate()
    {

        //Cosmetic update
        if(healthBar != null)
        {
            // For example, 50 of 100 health fills half the bar. The shield bar is measured against
            // startShield, not baseShieldMax.
            healthBar.fillAmount = health / startHealth;
        }
    
        if(shieldbar != null)
        {
            shieldbar.fillAmount = baseShield / startShield;
        }

        //Shield

        
        if (HasShield && baseShield< baseShieldMax)
        {
            // Regeneration is added per physics step. With regen 1 at Unity's default 50 steps a
            // second, a shield of 500 reaches the 1000 cap in 10 seconds, and the else branch then
            // pins it at the cap.
            baseShield += baseShieldRegen;
        }
        else if (HasShield)
        {
            baseShield = baseShieldMax;
        }

    }

    public void TakeDamage(float damageAmount)
    {
        if (HasShield) { 
        // While the shield is at or above zero, the whole hit goes to it, so it can go negative.
        // For example, a shield of 5 hit for 20 ends at -15 with health untouched, and only later
        // hits reach health.
        if (baseShield >= 0)
        {
            baseShield -= damageAmount / armor;
        }
        else if (baseShield <= 0)
        {
            health -= damageAmount / armor;
        }
        }
        else
        {
                health -= damageAmount / armor;
        }

        // isdead keeps Die from running twice when more hits land after health reaches zero.
        if (health <= 0 && !isdead)
        {
            isdead = true;
            Die();
        }

    }

    public void Die()
    {

        // Four flag combinations have their own death path; any other mix removes the object at
        // once.
        if(hasAnimation && hasAudio && hasVFX)
        {
            StartCoroutine(KillOnAnimationEndFX());
        }

        else if(hasAnimation && hasAudio && !hasVFX)
        {
            StartCoroutine(KillOnAnimationEnd());
        }

        else if (hasVFX == true && hasAudio == false && hasAnimation == false)
        {
            GameObject DeathEffect = Instantiate(DamageEffect, transform.position, Quaternion.identity);

            Destroy(DeathEffect, 1);

            Destroy(gameObject);
            
        }

        else if(hasAnimation && !hasAudio && !hasVFX)
        {
            StartCoroutine(KillOnAnimationOnly());
        }

        else
        {
            Destroy(gameObject);
        }

    }

    /// <summary>
    /// Making the collider a trigger stops it blocking others while the death animation plays for 5
    /// seconds.
    /// </summary>
    IEnumerator KillOnAnimationOnly()
    {
        if(animador != null)
        {
            if(rigi != null)
            {
                rigi.isTrigger = true;
            }

            animador.SetTrigger(AnimationDeathName);
            yield return new WaitForSeconds(5);
            Destroy(gameObject);
        }
    }

    IEnumerator KillOnAnimationEnd()
    {
        if (animador != null)
        {
            if (rigi != null)
            {
                rigi.isTrigger = true;
            }

            playAudioDeath();
            yield return new WaitForSeconds(waitAudioToAnim);
            animador.SetTrigger(AnimationDeathName);
            yield return new WaitForSeconds(10);
            Destroy(gameObject);

        }

    }
    /// <summary>
    /// This fires the "Death" trigger rather than AnimationDeathName. It spawns DamageEffect at
    /// DamageEffectSpawn after waitAnimToFX, removes the effect after DuracionFX, and destroys the
    /// object 5 seconds later.
    /// </summary>
    IEnumerator KillOnAnimationEndFX()
    {
        if (rigi != null)
        {
            rigi.isTrigger = true;
        }

        playAudioDeath();
        yield return new WaitForSeconds(waitAudioToAnim);
        animador.SetTrigger("Death");
        yield return new WaitForSeconds(waitAnimToFX);
        GameObject effect = Instantiate(DamageEffect, DamageEffectSpawn.transform.position, Quaternion.identity);

        Destroy(effect, DuracionFX);
        yield return new WaitForSeconds(5);
        Destroy(gameObject);
    }

    public void playAudioDeath()
    {

        // The int overload excludes its upper bound, so ArraySize 3 picks 0 to 2, and DeathSound
        // needs at least ArraySize clips.
        int rand = Random.Range(0, ArraySize);
        death.clip = DeathSound[rand];
        death.Play();
    }

}
