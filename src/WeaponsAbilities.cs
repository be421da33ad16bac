/*
 * Serializable data for one weapon: damage, fire rate, splash, shake, sound name, impact object,
 * spread, and ammo with reload time. shootCooldown and ammo are runtime state hidden from the
 * Inspector.
 */
using UnityEngine;

[System.Serializable]
public class WeaponsAbilities
{
    public string name;
    public float damage;
    public int fireRate;
    [HideInInspector]
    public float shootCooldown;
    [HideInInspector]
    public int ammo;
    public float splashRadius;
    public float shake;
    public string sound;
    public GameObject impact;
    public float spreadFactor = 0.2f;
    public int maxAmmo = 10;
    public float reloadTime = 1.0f;

}
