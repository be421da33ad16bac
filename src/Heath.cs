/*
 * Tracks an enemy's health, knocks it back on each hit and, once health reaches zero, runs a
 * single death sequence that updates the spawner counts and kill count, spawns a death effect and
 * deactivates the object.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Heath : MonoBehaviour
{
    
    public float health;
    
    [Range(1, 20)]
    public float Mass;


    bool isFreeze = false;
    bool isAttacking = false;

    [HideInInspector]
    public bool isDead = false;


    private int randDeathSpritesObj;
    public GameObject[]  DeathSprite;
    private Animator animator;

    public float inGameValue;

    // Start is called before the first frame update
    void Start()
    {
    }

    public void TakeDamage(float damageAmount){

        
        health = health - damageAmount;
        // Pushes along local right by damage/240/Mass, e.g. 240 damage with Mass 2 moves 0.5
        // units.
        transform.Translate(Vector3.right * ((damageAmount / 240) / Mass));

        // isDead keeps Die from running twice.
        if (health <= 0 && !isDead){
                    isDead = true;
                    isAttacking = false;
                    Die();
        }
        

    }

    void Die(){
        isDead = true;
        WaveSpawner.EnemiesAlive--;
        WaveSpawnerSurvival.EnemiesAlive--;
        StartCoroutine(KillOnAnimationEnd());

    }

    IEnumerator KillOnAnimationEnd(){
        isFreeze = false;
        yield return new WaitForSeconds(.5f);
        GameManager.killCount += 1;
        yield return new WaitForSeconds(0.02f);
        // The int Range excludes 3, so DeathSprite needs at least three entries.
        randDeathSpritesObj = UnityEngine.Random.Range(0, 3);
        Instantiate(DeathSprite[randDeathSpritesObj],
        transform.TransformPoint(0,0,0), gameObject.transform.rotation);
        yield return new WaitForSeconds(0.02f);
        gameObject.SetActive(false);
    }



}
