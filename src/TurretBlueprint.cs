using UnityEngine;

/// <summary>
/// A buildable turret: its prefab and cost, and the two upgrade tiers.
/// </summary>
[System.Serializable]
public class TurretBlueprint
{
    public GameObject prefab;
    public int cost;

    public GameObject upgradedPrefab;
    public int upgradeCost;

    public GameObject upgradedPrefab2;
    public int upgradeCost2;

    /// <summary>
    /// Selling refunds half the build cost, rounded down.
    /// </summary>
    public int GetSellAmount()
    {
        return cost / 2;
    }
}
