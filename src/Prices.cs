/*
 * Serializable set of integer prices for mech upgrades and damage.
 */
using UnityEngine;

[System.Serializable]
public class Prices 
{
    public int MechRangePrice;
    public int MechFireRatePrice;
    public int MechReloadPrice;
    public int MechAmmoPrice;
    public int DamagePrice;
}
