using UnityEngine;

/// <summary>
/// The player's base. BaseHP is static, so enemies and GameManager reach it without a reference;
/// it is set from startHealth when the base wakes.
/// </summary>
public class Base : MonoBehaviour
{
    public static float BaseHP;
    public float startHealth = 500f;

    void Awake()
    {
        BaseHP = startHealth;
    }

    public void TakeDamageBase(float damage)
    {
        BaseHP -= damage;
    }
}
