/*
 * Keeps one persistent copy of the upgrade flags from TechUnlocks.json under streaming assets,
 * reachable through the static Instance. When enabled, the first instance survives scene loads and
 * any later one is destroyed; each then reloads the file, and Start reloads it again, so the
 * values refresh on every enable. Loading parses the JSON into the nested TechUnlocks class and
 * copies the needed fields into the public ints above.
 */
using UnityEngine;
using System;

public class ChequeoDeMejorasCompradas : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance that runs OnEnable; null until then.
    /// </summary>
    public static ChequeoDeMejorasCompradas Instance;

    private string filePath;
    string jsonString;


    public int teslaCoilmk1;
    public int TeslaCoilmk3;
    public int Grindermk1;
    public int Grindermk3;
    public int AAmk1;
    public int AAmk3;
    public int Wallmk3;
    public int TanksMk1;
    public int TanksMk2;
    public int TanksArmorMk1;
    public int DronesMk1;
    public int DronesMk2;
    public int DronesBatteryMk1;
    public int FrozenMk1;
    public int FrozenMk2;
    public int FrozenTimeMk1;
    public int ShieldRegenmk1;
    public int ShieldRegenmk2;
    public int LABmk1;
    public int LABmk2;
    public int ONUBountymk1;
    public int ONUBountymk2;
    public int Misilesmk1;
    public int Misilesmk2;
    public int Goldmk1;
    public int Goldmk2;
    public int AbilityRechargeMk1;

    /// <summary>
    /// JSON schema: field names must match the file's keys exactly, which is why several differ in
    /// spelling or case from the public fields above; keys missing from the file deserialize as 0.
    /// </summary>
    [Serializable]
    public class TechUnlocks
    {
        public int teslaCoilmk1;
        public int teslaCoilmk3;
        public int Grindermk1;
        public int Grindermk3;
        public int AAmk1;
        public int AAmk3;
        public int Wallmk3;
        public int Tanksmk1;
        public int Tanksmk2;
        public int TanksArmormk1;
        public int Dronesmk1;
        public int Dronesmk2;
        public int DronesBatterymk1;
        public int FrozenRaymk1;
        public int FrozenRaymk2;
        public int FrozenTimeMk1;
        public int ShieldRegenmk1;
        public int ShieldRegenmk2;
        public int LABmk1;
        public int LABmk2;
        public int ONUBountymk1;
        public int ONUBountymk2;
        public int KAPPAunlocked;
        public int ABRAXASunlocked;
        public int Misilesmk1;
        public int Misilesmk2;
        public int Goldmk1;
        public int Goldmk2;
        public int AbilitesRechargeTimeMk2;
    }

    private void OnEnable()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if (Instance != this)
        {
            // Destroy is deferred to the end of the frame, so the duplicate still runs the load
            // below.
            Destroy(gameObject);
        }

       
        Debug.Log(" Actualizacion DeTechUnlocks OnEnable");
        ActualizacionDeTechUnlocks();
    }

    /// <summary>
    /// Runs after OnEnable on the first activation, so the file is read twice at startup.
    /// </summary>
    public void Start()
    {
        ActualizacionDeTechUnlocks();
        Debug.Log (" Actualizacion DeTechUnlocks Start");
    }

    public void ActualizacionDeTechUnlocks()
    {
        filePath = Application.streamingAssetsPath + "/TechUnlocks.json";

        // ReadAllText throws if the file is absent, which stops the copy below and leaves every
        // field at its previous value.
        jsonString = System.IO.File.ReadAllText(filePath);
        TechUnlocks loadedData = JsonUtility.FromJson<TechUnlocks>(jsonString);

        teslaCoilmk1 = loadedData.teslaCoilmk1;
        TeslaCoilmk3 = loadedData.teslaCoilmk3;

        Grindermk1 = loadedData.Grindermk1;
        Grindermk3 = loadedData.Grindermk3;

        AAmk1 = loadedData.AAmk1;
        AAmk3 = loadedData.AAmk3;

        Wallmk3 = loadedData.Wallmk3;

        // JSON key casing differs here: Tanksmk1 feeds TanksMk1, and further down FrozenRaymk1
        // feeds FrozenMk1.
        TanksMk1 = loadedData.Tanksmk1;
        TanksMk2 = loadedData.Tanksmk2;

        TanksArmorMk1 = loadedData.TanksArmormk1;

        DronesMk1 = loadedData.Dronesmk1;
        DronesMk2 = loadedData.Dronesmk2;

        DronesBatteryMk1 = loadedData.DronesBatterymk1;

        FrozenMk1 = loadedData.FrozenRaymk1;
        FrozenMk2 = loadedData.FrozenRaymk2;

        FrozenTimeMk1 = loadedData.FrozenTimeMk1;

        ShieldRegenmk1 = loadedData.ShieldRegenmk1;
        ShieldRegenmk2 = loadedData.ShieldRegenmk2;

        LABmk1 = loadedData.LABmk1;
        LABmk2 = loadedData.LABmk2;

        ONUBountymk1 = loadedData.ONUBountymk1;
        ONUBountymk2 = loadedData.ONUBountymk2;

        Misilesmk1 = loadedData.Misilesmk1;
        Misilesmk2 = loadedData.Misilesmk2;
        
        Goldmk1 = loadedData.Goldmk1;
        Goldmk2 = loadedData.Goldmk2;

        // Takes the JSON key AbilitesRechargeTimeMk2; KAPPAunlocked and ABRAXASunlocked are parsed
        // but not copied.
        AbilityRechargeMk1 = loadedData.AbilitesRechargeTimeMk2;

        Debug.Log("Chequeo de Mejoras Compradas is Loaded OK");
    }
}
