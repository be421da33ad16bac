/*
 * Serializable holder for three Odin weapon values, editable in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class PlayerStatistics
{
    
    public float OdinDamage;
    public float OdinFireRate;
    public float OdinAmmo;
}
