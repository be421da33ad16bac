/*
 * Serializable record of one mech's stat values and their upgrade levels. ToString joins all
 * eleven fields with spaces, in declaration order, for logging.
 */
using UnityEngine;




[System.Serializable]
public class MechStats {

    public string Nombre;
    public float Range;
    public float FireRate;
    public float MaxAmmo;
    public float ReloadTime;
    public float Damage;
    public int RangeLevel;
    public int FireRateLevel;
    public int MaxAmmoLevel;
    public int ReloadTimeLevel;
    public int DamageLevel;


    public override string ToString()
    {
        // Floats are formatted with the current culture.
        return string.Format("{0} {1} {2} {3} {4} {5} {6} {7} {8} {9} {10}", Nombre, Range, FireRate, MaxAmmo, ReloadTime, Damage, RangeLevel, FireRateLevel, MaxAmmoLevel, ReloadTimeLevel, DamageLevel);
    }

}
