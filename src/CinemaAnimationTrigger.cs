/*
 * Re-fires Animator triggers once a second for a scripted scene. Each enabled state (idle,
 * walking, attacking, dead, custom) sends its trigger name to animador on every tick, so several
 * can fire together. Changing a bool changes which triggers fire from the next tick on.
 */
using UnityEngine;

public class CinemaAnimationTrigger : MonoBehaviour
{
    public Animator animador;

    [Header("Idle")]
    public bool isIdle;
    public bool isIdle1st;
    public string idleAnimationName;

    [Header("walking")]
    public bool isWalking;
    public bool isWalking1st;
    public string walkingAnimationName;

    [Header("attacking")]
    public bool isAttacking;
    public bool isAttacking1st;
    public string attackingAnimationName;

    [Header("Dead")]
    public bool isDead;
    public bool isDead1st;
    public string deadAnimationName;

    [Header("Custom")]
    public bool isCustom;
    public bool isCustom1st;
    public string CustomAnimationName;

    void Start()
    {
        // The first call happens immediately, then it repeats every second.
        InvokeRepeating("ActivateAnimations", 0f, 1f);
    }

    public void ActivateAnimations()
    {
        // The checks are independent ifs, so every enabled state fires, not just the first.
        if (isIdle)
        {
            animador.SetTrigger(idleAnimationName);
            isIdle1st = false;
        }
        if (isWalking)
        {
            animador.SetTrigger(walkingAnimationName);
            isWalking1st = false;
        }
        if (isAttacking) 
        {
            animador.SetTrigger(attackingAnimationName);
            isAttacking1st = false;
        }
        if (isDead)
        {
            animador.SetTrigger(deadAnimationName);
            isDead1st = false;
        }

        if (isCustom)
        {
            animador.SetTrigger(CustomAnimationName);
            isCustom1st = false;
        }
    }
}
