using UnityEngine;

/// <summary>
/// The level boxes of the mech shop, one row per stat. The last instance to wake is the one
/// SetMaxLevels draws on.
/// </summary>
public class SetActiveItems : MonoBehaviour
{
    public GameObject[] AmmoLevels;
    public GameObject[] DamageLevels;
    public GameObject[] ReloadLevels;
    public GameObject[] FireRateLevels;
    public GameObject[] RangeLevels;

    private static SetActiveItems instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Shows the first N boxes of each row and hides the rest.
    /// </summary>
    public static void SetMaxLevels(int ammo, int damage, int reload, int fireRate, int range)
    {
        ShowLevels(instance.AmmoLevels, ammo);
        ShowLevels(instance.DamageLevels, damage);
        ShowLevels(instance.ReloadLevels, reload);
        ShowLevels(instance.FireRateLevels, fireRate);
        ShowLevels(instance.RangeLevels, range);
    }

    static void ShowLevels(GameObject[] boxes, int level)
    {
        for (int i = 0; i < boxes.Length; i++)
        {
            boxes[i].SetActive(i < level);
        }
    }
}
