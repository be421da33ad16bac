/*
 * Loads mech stats and upgrade prices from JSON in the streaming assets folder, then lets UI
 * buttons buy upgrades for whichever mech was last passed to SetSelectedMech. Each Upgrade method
 * checks gold against one price and finds the mech whose Nombre matches SelectedMech, ignoring
 * case. It then raises one stat and its level, up to a cap of 3, and deducts the price from
 * userData.Gold. The stats, prices, path buffers and selection are static, so every instance
 * shares them, and Start must have run before any upgrade reads the prices. Changes stay in memory
 * until SaveUpgrades writes them back, and ResetMechUpgrades sums the gold spent before loading
 * the default stats.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;

public class MechsUpgrades : MonoBehaviour
{
    /// <summary>
    /// Filled only in Start, but read by every Upgrade method and by ResetMechUpgrades, so those
    /// need Start to have run first.
    /// </summary>
    private static Prices precios;
    /// <summary>
    /// Public and static, so other code can read the same stat list that these upgrades change.
    /// </summary>
    public static ListMechStats mechsStats;

    public AudioSource notMonetSound;
    public AudioSource buyUpgrade;

    /// <summary>
    /// Scratch buffers shared by every load and save; each use sets them right before reading them.
    /// </summary>
    private static string filePath;
    private static string jsonString;
    /// <summary>
    /// Set by SetSelectedMech and compared to each mech's Nombre ignoring case, so "kappa" matches
    /// "KAPPA"; while it is null, no named mech matches and a purchase changes nothing.
    /// </summary>
    private static string SelectedMech;
    // Start is called before the first frame update
    void Start()
    {
        UnityEngine.Debug.Log("mech upgrades strat");
        filePath = Application.streamingAssetsPath + "/MechsStats.json";
        jsonString = File.ReadAllText(filePath);
        mechsStats = JsonUtility.FromJson<ListMechStats>(jsonString);

        filePath = Application.streamingAssetsPath + "/Prices.json";
        jsonString = File.ReadAllText(filePath);
        precios = JsonUtility.FromJson<Prices>(jsonString);
    }

    public void UpgradeRangeMech()
    {
        // The gold check comes before the search, so a mech already at level 3 still passes it,
        // and only the not-enough-money sound marks the refusal.
        if (userData.Gold >= precios.MechRangePrice)
        {
            UnityEngine.Debug.Log("mech Upgrade range mech");
            foreach (var mech in mechsStats.ListaMechsStats)
            {
                if (string.Equals(SelectedMech, mech.Nombre, StringComparison.OrdinalIgnoreCase))
                {
                    // Each level adds 25 to Range, so three purchases raise it by 75 in total;
                    // break stops the loop after the first matching mech is upgraded.
                    if (mech.RangeLevel < 3)
                    {
                        buyUpgrade.Play();
                        mech.Range += 25;
                        mech.RangeLevel += 1;
                        userData.Gold -= precios.MechRangePrice;
                        break;
                    }
                    else
                    {
                        notMonetSound.Play();
                    }
                }
            }
        }
        else
        {
            notMonetSound.Play();
        }

    }
    public void UpgradeFireRateMech()
    {
        if (userData.Gold >= precios.MechFireRatePrice)
        {
            foreach (var mech in mechsStats.ListaMechsStats)
            {
                if (string.Equals(SelectedMech, mech.Nombre, StringComparison.OrdinalIgnoreCase))
                {
                    // Only KAPPA and ABRAXAS have a branch: KAPPA gains 1 FireRate per level,
                    // while ABRAXAS loses 0.3 ReloadTime instead; any other matching name passes
                    // through with no gold taken.
                    if (mech.FireRateLevel < 3)
                    {
                        if (string.Equals(SelectedMech, "KAPPA", StringComparison.OrdinalIgnoreCase))
                        {
                            buyUpgrade.Play();
                            mech.FireRate += 1;
                            mech.FireRateLevel += 1;
                            userData.Gold -= precios.MechFireRatePrice;
                            break;
                        }
                        else if (string.Equals(SelectedMech, "ABRAXAS", StringComparison.OrdinalIgnoreCase))
                        {
                            buyUpgrade.Play();
                            mech.ReloadTime -= 0.3f;
                            mech.FireRateLevel += 1;
                            userData.Gold -= precios.MechFireRatePrice;
                            break;
                        }
                        
                    }
                    else
                    {
                        notMonetSound.Play();
                    }
                }
            }
        }
        else
        {
            notMonetSound.Play();
        }
        
    }

    public void UpgradeReloadTimeMech()
    {
        if (userData.Gold >= precios.MechReloadPrice)
        {
            foreach (var mech in mechsStats.ListaMechsStats)
            {
                if (string.Equals(SelectedMech, mech.Nombre, StringComparison.OrdinalIgnoreCase))
                {
                    // Level and price are applied after the name branches, so they are charged for
                    // any matching mech; per level KAPPA's reload drops by 0.3 and ABRAXAS's by
                    // 0.25, so three ABRAXAS levels take 0.75 off.
                    if (mech.ReloadTimeLevel < 3)
                    {
                        if (string.Equals(SelectedMech, "KAPPA", StringComparison.OrdinalIgnoreCase))
                        {
                            buyUpgrade.Play();
                            mech.ReloadTime -= 0.3f;
                        }
                        else if (string.Equals(SelectedMech, "ABRAXAS", StringComparison.OrdinalIgnoreCase))
                        {
                            buyUpgrade.Play();
                            mech.ReloadTime -= 0.25f;

                        }
                         
                        mech.ReloadTimeLevel += 1;
                        userData.Gold -= precios.MechReloadPrice;
                        break;
                    }
                }
            }
        }
        else
        {
            notMonetSound.Play();
        }
        
    }
    public void UpgradeAmmoMech()
    {
        if (userData.Gold >= precios.MechAmmoPrice)
        {
            foreach (var mech in mechsStats.ListaMechsStats)
            {
                if (string.Equals(SelectedMech, mech.Nombre, StringComparison.OrdinalIgnoreCase))
                {
                    // KAPPA gets 15 more MaxAmmo per level and ABRAXAS gets 1, so at the cap of 3
                    // they have gained 45 and 3.
                    if(mech.MaxAmmoLevel < 3)
                    {
                        if (string.Equals(SelectedMech, "KAPPA", StringComparison.OrdinalIgnoreCase))
                        {
                            buyUpgrade.Play();
                            mech.MaxAmmo += 15;
                            mech.MaxAmmoLevel += 1;
                            userData.Gold -= precios.MechAmmoPrice;
                            break;
                        }
                        else if(string.Equals(SelectedMech, "ABRAXAS", StringComparison.OrdinalIgnoreCase))
                        {
                            buyUpgrade.Play();
                            mech.MaxAmmo += 1;
                            mech.MaxAmmoLevel += 1;
                            userData.Gold -= precios.MechAmmoPrice;
                            UnityEngine.Debug.Log("Mech" + SelectedMech + "AmmoUpgrade Level" + mech.MaxAmmo);
                            break;
                        }
                    }
                }
            }
        }
        else
        {
            notMonetSound.Play();
        }
    }
    public void UpgradeDamageMech()
    {
        if (userData.Gold >= precios.DamagePrice)
        {
            foreach (var mech in mechsStats.ListaMechsStats)
            {
                if (string.Equals(SelectedMech, mech.Nombre, StringComparison.OrdinalIgnoreCase))
                {
                    // Damage rises by 1 per level for every mech, for a gain of 3 at level 3.
                    if(mech.DamageLevel < 3)
                    {
                        buyUpgrade.Play();
                        mech.Damage += 1;
                        mech.DamageLevel += 1;
                        userData.Gold -= precios.DamagePrice;
                        break;
                    }
                }
            }
        }
        else
        {
            notMonetSound.Play();
        }
    }
    /// <summary>
    /// Writes the in-memory stats over MechsStats.json, the same file Start reads, then has
    /// userData save and reload its mech stats.
    /// </summary>
    public void SaveUpgrades()
    {
        UnityEngine.Debug.Log("mech Save upgrades");
        filePath = Application.streamingAssetsPath + "/MechsStats.json";
        jsonString = JsonUtility.ToJson(mechsStats);
        File.WriteAllText(filePath, jsonString);
        userData.Instance.SaveToSTARS();
        userData.Instance.ReloadMechStats();
    }
    public void ResetMechUpgrades()
    {
        // Refunds at the current prices: each stat adds its level times its price, summed over all
        // mechs; for example, RangeLevel 2 at a range price of 100 plus FireRateLevel 1 at 50
        // gives 250.
        int totalCost = 0;
        foreach (var mech in mechsStats.ListaMechsStats)
        {
            if (mech.FireRateLevel > 0)
            {
                totalCost += mech.FireRateLevel * precios.MechFireRatePrice;
            }
            if (mech.MaxAmmoLevel > 0)
            {
                totalCost += mech.MaxAmmoLevel * precios.MechAmmoPrice;
            }
            if (mech.RangeLevel > 0)
            {
                totalCost += mech.RangeLevel * precios.MechRangePrice;
            }
            if (mech.ReloadTimeLevel > 0)
            {
                totalCost += mech.ReloadTimeLevel * precios.MechReloadPrice;
            }
            if(mech.DamageLevel > 0)
            {
                totalCost += mech.DamageLevel * precios.DamagePrice;
            }
            
        }
        // The total is handed to userData before the default stats replace mechsStats; this method
        // writes no file itself, so MechsStats.json keeps the old levels until SaveUpgrades runs.
        userData.Instance.ResetMechStats(totalCost);
        filePath = Application.streamingAssetsPath + "/MechsStatsDefault.json";
        jsonString = File.ReadAllText(filePath);
        mechsStats = JsonUtility.FromJson<ListMechStats>(jsonString);
    }

    /// <summary>
    /// Only stores the name; the upgrade methods and UpdateMaxLevelsForBoxes read it later.
    /// </summary>
    public void SetSelectedMech(string nombre)
    {
        SelectedMech = nombre;
        UnityEngine.Debug.Log("SelectedMech: " + SelectedMech);
    }

    public void UpdateMaxLevelsForBoxes()
    {
        // Loads the stats itself when Start has not filled them yet, so this can run before Start;
        // it does not load the prices.
        if (mechsStats == null)
        {
            filePath = Application.streamingAssetsPath + "/MechsStats.json";
            jsonString = File.ReadAllText(filePath);
            mechsStats = JsonUtility.FromJson<ListMechStats>(jsonString);
        }

        foreach (var mech in mechsStats.ListaMechsStats)
        {
            if (string.Equals(SelectedMech, mech.Nombre, StringComparison.OrdinalIgnoreCase))
            {
                // Sends the selected mech's five levels to SetActiveItems in the order ammo,
                // damage, reload, fire rate, range; if no mech matches, nothing is sent.
                SetActiveItems.SetMaxLevels(mech.MaxAmmoLevel, mech.DamageLevel, mech.ReloadTimeLevel, mech.FireRateLevel, mech.RangeLevel);
                break;
            }
        }
    }
}
