using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The player's saved data, read from StreamingAssets. The first instance survives scene loads;
/// a later copy has it read the save again and is destroyed.
/// </summary>
public class userData : MonoBehaviour
{
    public static userData Instance;

    public static float stars;
    public static float Gold;
    public bool isFirstGame;

    [Header("ODIN")]
    public float OdinDamage;
    public float OdinFireRate;
    public float OdinAmmo;

    private string filePath;
    private string jsonString;

    void Awake()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if (Instance != this)
        {
            Instance.ReadSave();
            Destroy(gameObject);
            return;
        }

        ReadSave();
    }

    /// <summary>
    /// Reads stars, Gold and isFirstGame from the save file, and the gun's stats.
    /// </summary>
    void ReadSave()
    {
        filePath = Application.streamingAssetsPath + "/User01SaveData.json";
        jsonString = File.ReadAllText(filePath);
        GameManager.User01SaveData saveData = JsonUtility.FromJson<GameManager.User01SaveData>(jsonString);

        stars = saveData.stars;
        Gold = saveData.Gold;
        isFirstGame = saveData.isFirstGame;

        ReloadMechStats();
    }

    /// <summary>
    /// Takes the gun's stats from the ODIN entry of MechsStats.json.
    /// </summary>
    public void ReloadMechStats()
    {
        filePath = Application.streamingAssetsPath + "/MechsStats.json";
        jsonString = File.ReadAllText(filePath);
        ListMechStats mechs = JsonUtility.FromJson<ListMechStats>(jsonString);

        foreach (MechStats mech in mechs.ListaMechsStats)
        {
            if (string.Equals(mech.Nombre, "ODIN", StringComparison.OrdinalIgnoreCase))
            {
                OdinDamage = mech.Damage;
                OdinFireRate = mech.FireRate;
                OdinAmmo = mech.MaxAmmo;
            }
        }
    }

    /// <summary>
    /// Writes stars and Gold into the save file; its other keys keep their stored values.
    /// </summary>
    public void SaveToSTARS()
    {
        filePath = Application.streamingAssetsPath + "/User01SaveData.json";
        jsonString = File.ReadAllText(filePath);
        GameManager.User01SaveData saveData = JsonUtility.FromJson<GameManager.User01SaveData>(jsonString);

        saveData.stars = stars;
        saveData.Gold = Gold;

        jsonString = JsonUtility.ToJson(saveData);
        File.WriteAllText(filePath, jsonString);
    }

    /// <summary>
    /// Gives back the gold spent on mech upgrades.
    /// </summary>
    public void ResetMechStats(int totalCost)
    {
        Gold += totalCost;
    }
}
