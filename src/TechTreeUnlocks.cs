/*
 * Keeps a tech-tree upgrade screen in step with a JSON file of unlock flags and the player's star
 * balance. On Awake it shows the prices, zeroes every flag, reads TechUnlocks.json from the
 * streaming assets folder and copies each saved flag into a matching field. It then sets the node
 * lights and decides which tree buttons can be pressed. A buy method checks userData.stars against
 * the upgrade's price, then sets the flag, spends the stars and refreshes the buttons. Purchases
 * live only in these fields and in userData.stars until SaveTechUpgrades writes the file back and
 * notifies the shared ChequeoDeMejorasCompradas instance.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each upgrade flag is an int where 1 means bought. Almost every check tests == 1, so any other
/// value counts as not bought. The Shield mk1 and Tesla mk1 tests use == 0 first, so for those two
/// buttons a value like 2 counts as bought.
/// </summary>
public class TechTreeUnlocks : MonoBehaviour
{

    /// <summary>
    /// Played by every buy method when userData.stars is below the upgrade's price; upgradeComplete
    /// is played after a successful purchase.
    /// </summary>
    public AudioSource notMonetSound;
    public AudioSource upgradeComplete;

    /// <summary>
    /// Mirrors the JSON file one to one. JsonUtility matches keys to these field names, so renaming
    /// a field here changes the key it reads and writes. A file saved under the old name would then
    /// load 0 for that upgrade.
    /// </summary>
    [System.Serializable]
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

        /// <summary>
        /// KAPPAunlocked and ABRAXASunlocked are never copied into this component. SaveTechUpgrades
        /// re-reads the file before writing, so their stored values pass through unchanged.
        /// </summary>
        public int KAPPAunlocked;

        public int ABRAXASunlocked;

        public int Misilesmk1;

        public int Misilesmk2;

        public int Goldmk1;

        public int Goldmk2;

        public int AbilitesRechargeTimeMk2;

    }

    /// <summary>
    /// Each upgrade below repeats the same group: a price, a hidden flag, a tree button whose
    /// interactable state gates access, a Buy button hidden once bought, a light object whose Image
    /// marks the node as owned, and a Text showing the price. The prices start at 3, but the
    /// scene's serialized values win over that default.
    /// </summary>
    public int teslaCoilmk1Price = 3;

    [Space]
    [Header("Tesla Coil mk1 Setup")]
    [HideInInspector] public int teslaCoilmk1;
    /// <summary>
    /// The tree button is only enabled or disabled by ChequeoInactiveBotonesComprados. The separate
    /// Buy button is the one deactivated after the purchase.
    /// </summary>
    public Button teslaCoilmk1Button;
    public Button teslaCoilmk1ButtonBuy;
    /// <summary>
    /// Only the Image component on this object is toggled; the GameObject itself stays active.
    /// </summary>
    public GameObject teslaCoilmk1Luz;
    public int teslaCoilmk3Price = 3;

    public Text teslaCoilmk1PriceText;
    [Space]
    [Header("Tesla Coil mk3 Setup")]
    [HideInInspector] public int teslaCoilmk3;
    public Button teslaCoilmk3Button;
    public Button teslaCoilmk3ButtonBuy;
    public GameObject teslaCoilmk3Luz;
    public Text teslaCoilmk3PriceText;
    public int GrinderPrice = 3;
    [Space]
    [Header("Grinder mk1 Setup")]

    [HideInInspector] public int Grindermk1;
    public Button GrinderButton;
    public Button GrinderButtonBuy;
    public GameObject Grinder1Luz;
    public Text GrinderPriceText;
    public int Grindermk3Price = 3;
    [Space]
    [Header("Grinder mk3 Setup")]
    [HideInInspector] public int Grindermk3;
    public Button Grindermk3Button;
    public Button Grindermk3ButtonBuy;
    public GameObject Grinder3Luz;
    public Text Grindermk3PriceText;
    public int AAPrice = 3;
    [Space]
    [Header("AA mk1 Setup")]
    [HideInInspector] public int AAmk1;
    public Button AAButton;
    public Button AAButtonBuy;
    public GameObject AA1Luz;
    public Text AAPriceText;
    public int AAmk3Price = 3;
    [Space]
    [Header("AA mk3 Setup")]
    [HideInInspector]
    public int AAmk3;
    public Button AAmk3Button;
    public Button AAmk3ButtonBuy;
    public GameObject AAmk3Luz;
    public Text AAmk3PriceText;
    public int wallMk3Price = 3;
    [Space]
    [Header("wall mk3 Setup")]
    [HideInInspector]
    public int wallmk3;
    public Button wallmk3Button;
    public Button wallmk3ButtonBuy;
    public GameObject wallmk3Luz;
    public Text wallMk3PriceText;
    public int TankMk1Price = 3;

    [Space]
    [Header("TANKS Unlock mk1 Setup")]
    [HideInInspector]
    public int TankMk1;
    public Button TankMk1Button;
    public Button TankMk1ButtonBuy;
    public GameObject TankMk1Luz;
    public Text TankMk1PriceText;
    public int TankMk2Price = 3;

    [Space]
    [Header("TANKS Mk2 Setup")]
    [HideInInspector]
    public int TankMk2;
    public Button TankMk2Button;
    public Button TankMk2ButtonBuy;
    public GameObject TankMk2Luz;
    public Text TankMk2PriceText;
    public int TankArmorMk1Price = 3;
    [Space]
    [Header("TANKS ARMOR mk1 Setup")]
    [HideInInspector]
    public int TankArmorMk1;
    public Button TankArmorMk1Button;
    public Button TankArmorMk1ButtonBuy;
    public GameObject TankArmorMk1Luz;
    public Text TankArmorMk1PriceText;
    public int DronesMk1Price = 3;
    [Space]
    [Header("DRONES Unlock mk1 Setup")]
    [HideInInspector]
    public int DronesMk1;
    public Button DronesMk1Button;
    public Button DronesMk1ButtonBuy;
    public GameObject DronesMk1Luz;
    public Text DronesMk1PriceText;
    public int DronesMk2Price = 3;
    [Space]
    [Header("DRONES Mk2 Setup")]
    [HideInInspector]
    public int DronesMk2;
    public Button DronesMk2Button;
    public Button DronesMk2ButtonBuy;
    public GameObject DronesMk2Luz;
    public Text DronesMk2PriceText;
    public int DronesBatteryMk1Price = 3;
    [Space]
    [Header("DRONES BATTERY mk1 Setup")]
    [HideInInspector]
    public int DronesBatteryMk1;
    public Button DronesBatteryMk1Button;
    public Button DronesBatteryMk1ButtonBuy;
    public GameObject DronesBatteryMk1Luz;
    public Text DronesBatteryMk1PriceText;
    public int FrozenMk1Price = 3;
    [Space]
    [Header("Unlock FROZEN Ray")]
    [HideInInspector]
    public int FrozenMk1;
    public Button FrozenMk1Button;
    public Button FrozenMk1ButtonBuy;
    public GameObject FrozenMk1Luz;
    public Text FrozenMk1PriceText;
    public int FrozenMk2Price = 3;
    [Space]
    [Header(" FROZEN Ray mk2 More prefabs 13")]
    [HideInInspector]
    public int FrozenMk2;
    public Button FrozenMk2Button;
    public Button FrozenMk2ButtonBuy;
    public GameObject FrozenMk2Luz;
    public Text FrozenMk2PriceText;
    public int FrozenTimeMk1Price = 3;
    [Space]
    [Header(" FROZEN Ray More time")]
    [HideInInspector]
    public int FrozenTimeMk1;
    public Button FrozenTimeMk1Button;
    public Button FrozenTimeMk1ButtonBuy;
    public GameObject FrozenTimeMk1Luz;
    public Text FrozenMk1TimePriceText;
    public int AbilitesRechargeTimeMk2Price =3;
    [Space]
    [Header(" Abilites mk1 faster Recharge")]
    [HideInInspector]
    public int AbilitesRechargeTimeMk2;
    public Button AbilitesRechargeTimeMk2Button;
    public Button AbilitesRechargeTimeMk2ButtonBuy;
    public GameObject AbilitesRechargeTimeMk2Luz;
    public Text AbilitesRechargeTimeMk2PriceText;
    public int ONUBountymk1Price = 3;
    [Space]
    [Header("ONU Bounty mk1 Setup")]
    [HideInInspector]
    public int ONUBountymk1;
    public Button ONUBountymk1Button;
    public Button ONUBountymk1ButtonBuy;
    public GameObject ONUBountymk1Luz;
    public Text ONUBountymk1PriceText;
    public int ONUBountymk2Price = 3;
    [Space]
    [Header("ONU Bounty mk2 Setup")]
    [HideInInspector]
    public int ONUBountymk2;
    public Button ONUBountymk2Button;
    public Button ONUBountymk2ButtonBuy;
    public GameObject ONUBountymk2Luz;
    public Text ONUBountymk2PriceText;
    public int LABmk1Price = 3;
    [Space]
    [Header("LAB mk1 Setup")]
    [HideInInspector]
    public int LABmk1;
    public Button LABmk1Button;
    public Button LABmk1ButtonBuy;
    public GameObject LABmk1Luz;
    public Text LABmk1PriceText;
    public int LABmk2Price = 3;
    [Space]
    [Header("LAB mk2 Setup")]
    [HideInInspector]
    public int LABmk2;
    public Button LABmk2Button;
    public Button LABmk2ButtonBuy;
    public GameObject LABmk2Luz;
    public Text LABmk2PriceText;
    public int ShieldRegenmk1Price = 3;
    [Space]
    [Header("Shield mk1 Setup")]
    [HideInInspector]
    public int ShieldRegenmk1;
    public Button ShieldRegenmk1Button;
    public Button ShieldRegenmk1ButtonBuy;
    public GameObject ShieldRegenmk1Luz;
    public Text ShieldRegenmk1PriceText;
    public int ShieldRegenmk2Price = 3;
    [Space]
    [Header("Shield mk2 Setup")]
    [HideInInspector]
    public int ShieldRegenmk2;
    public Button ShieldRegenmk2Button;
    public Button ShieldRegenmk2ButtonBuy;
    public GameObject ShieldRegenmk2Luz;
    public Text ShieldRegenmk2PriceText;
    public int Goldmk1price = 3;
    [Space]
    [Header("Gold mk1 Setup")]
    [HideInInspector]
    public int Goldmk1;
    public Button Goldmk1Button;
    public Button Goldmk1ButtonBuy;
    public GameObject Goldmk1Luz;
    public Text Goldmk1PriceText;
    public int Goldmk2price = 3;
    [Space]
    [Header("Gold mk2 Setup")]
    [HideInInspector]
    public int Goldmk2;
    public Button Goldmk2Button;
    public Button Goldmk2ButtonBuy;
    public GameObject Goldmk2Luz;
    public Text Goldmk2PriceText;
    public int Misilesmk1Price = 3;
    [Space]
    [Header("Misiles mk1 Setup")]
    [HideInInspector]
    public int Misilesmk1;
    public Button Misiles1Button;
    public Button Misiles1ButtonBuy;
    public GameObject Misilesmk1Luz;
    public Text Misilesmk1PriceText;
    public int Misilesmk2Price = 3;
    [Space]
    [Header("Misiles mk2 Setup")]
    [HideInInspector]
    public int Misilesmk2;
    public Button Misiles2Button;
    public Button Misiles2ButtonBuy;
    public GameObject Misilesmk2Luz;
    public Text Misilesmk2PriceText;

    /// <summary>
    /// Static, so every TechTreeUnlocks instance shares the one reference. It is filled in OnEnable
    /// and used only at the end of SaveTechUpgrades.
    /// </summary>
    [Space]
    public static ChequeoDeMejorasCompradas TechStatus;



    /// <summary>
    /// Rebuilt from Application.streamingAssetsPath in both Awake and SaveTechUpgrades, so both
    /// always point at the same TechUnlocks.json.
    /// </summary>
    private string filePath;

    /// <summary>
    /// Holds the last text read from or written to the file; it is only a scratch buffer between
    /// File and JsonUtility calls.
    /// </summary>
    private string jsonString;

    /// <summary>
    /// Unity runs Awake before OnEnable on the same object, so TechStatus is still unset during
    /// Awake. Awake does not touch it; SaveTechUpgrades does, so saving must wait until after the
    /// component is enabled.
    /// </summary>
    private void OnEnable()
    {
       
        TechStatus = ChequeoDeMejorasCompradas.Instance;
    }
    /// <summary>
    /// The order matters. The price labels come first, then every flag is reset to 0, then the file
    /// overwrites the flags. Only after that are the lights and buttons derived from them.
    /// </summary>
    void Awake()
    {
        MostrarPrecios();
        inicializadorDeValoresFalse();
        // The file lives under StreamingAssets, so the same path is used for reading and writing.
        filePath = Application.streamingAssetsPath + "/TechUnlocks.json";

        // If the file is missing or unreadable, File.ReadAllText throws. The rest of Awake is then
        // skipped, leaving all flags at 0 and no lights, gating or repeat timer set up.
        jsonString = File.ReadAllText(filePath);

        // Keys missing from the JSON leave the new object's ints at 0, so an upgrade absent from
        // the file loads as not bought.
        TechUnlocks unlocks = JsonUtility.FromJson<TechUnlocks>(jsonString);

         // Field names here and in TechUnlocks do not always match (wallmk3 from Wallmk3, TankMk1
         // from Tanksmk1, FrozenMk1 from FrozenRaymk1). Any new upgrade must be added to this copy
         // block and to the reverse block in SaveTechUpgrades.
         teslaCoilmk1 = unlocks.teslaCoilmk1;
         teslaCoilmk3 = unlocks.teslaCoilmk3;
         Grindermk1 = unlocks.Grindermk1;
         Grindermk3 = unlocks.Grindermk3;
         AAmk1 = unlocks.AAmk1;
         AAmk3 = unlocks.AAmk3;
         wallmk3 = unlocks.Wallmk3;
         TankMk1 = unlocks.Tanksmk1;
         TankMk2 = unlocks.Tanksmk2;
         TankArmorMk1 = unlocks.TanksArmormk1;
         DronesMk1 = unlocks.Dronesmk1;
         DronesMk2 = unlocks.Dronesmk2;
         DronesBatteryMk1 = unlocks.DronesBatterymk1;
         FrozenMk1 = unlocks.FrozenRaymk1;
         FrozenMk2 = unlocks.FrozenRaymk2;
         FrozenTimeMk1 = unlocks.FrozenTimeMk1;
         ShieldRegenmk1 = unlocks.ShieldRegenmk1;
         ShieldRegenmk2 = unlocks.ShieldRegenmk2;
         LABmk1 = unlocks.LABmk1;
         LABmk2 = unlocks.LABmk2;
         ONUBountymk1 = unlocks.ONUBountymk1;
         ONUBountymk2 = unlocks.ONUBountymk2;
         Misilesmk1 = unlocks.Misilesmk1;
         Misilesmk2 = unlocks.Misilesmk2;
         Goldmk1 = unlocks.Goldmk1;
         Goldmk2 = unlocks.Goldmk2;
         AbilitesRechargeTimeMk2 = unlocks.AbilitesRechargeTimeMk2;
        
        
        // Runs once straight away so the buttons are right on the first frame, before the
        // repeating call starts.
        ChequeoInactiveBotonesComprados();
        // Lights are set here and in RESET; the buy methods switch on their own light directly
        // instead of calling this.
        ChequeodeLucess();
        // Starting at once and then every 0.5 seconds, the button rules are re-applied. Flags
        // changed outside a buy method are picked up without any explicit call. The method is
        // found by its string name, so renaming it silently stops the timer.
        InvokeRepeating("ChequeoInactiveBotonesComprados", 0, 0.5f);
    }
    /// <summary>
    /// Reads the file, overlays the 27 flags from this component, writes it back, then tells
    /// TechStatus and userData to save. Buying only changes memory, so this must run for purchases
    /// or a RESET to reach the file.
    /// </summary>
    public void SaveTechUpgrades()
    {
        Debug.Log("TechTree Save Upgrades");
        filePath = Application.streamingAssetsPath + "/TechUnlocks.json";

        // The file is read again instead of starting from a new TechUnlocks. Fields this component
        // does not own, such as KAPPAunlocked and ABRAXASunlocked, keep their stored values when
        // the object is written back.
        jsonString = File.ReadAllText(filePath);

        TechUnlocks unlocks = JsonUtility.FromJson<TechUnlocks>(jsonString);

        unlocks.teslaCoilmk1 = teslaCoilmk1;
        unlocks.teslaCoilmk3 = teslaCoilmk3;
        unlocks.Grindermk1 = Grindermk1;
        unlocks.Grindermk3 = Grindermk3;
        unlocks.AAmk1 = AAmk1;
        unlocks.AAmk3 = AAmk3;
        unlocks.Wallmk3 = wallmk3;
        unlocks.Tanksmk1 = TankMk1;
        unlocks.Tanksmk2 = TankMk2;
        unlocks.TanksArmormk1 = TankArmorMk1;
        unlocks.Dronesmk1 = DronesMk1;
        unlocks.Dronesmk2 = DronesMk2;
        unlocks.DronesBatterymk1 = DronesBatteryMk1;
        unlocks.FrozenRaymk1 = FrozenMk1;
        unlocks.FrozenRaymk2 = FrozenMk2;
        unlocks.FrozenTimeMk1 = FrozenTimeMk1;
        unlocks.ShieldRegenmk1 = ShieldRegenmk1;
        unlocks.ShieldRegenmk2 = ShieldRegenmk2;
        unlocks.ONUBountymk1 = ONUBountymk1;
        unlocks.ONUBountymk2 = ONUBountymk2;
        unlocks.Goldmk1 = Goldmk1;
        unlocks.Goldmk2 = Goldmk2;
        unlocks.LABmk1 = LABmk1;
        unlocks.LABmk2 = LABmk2;
        unlocks.Misilesmk1 = Misilesmk1;
        unlocks.Misilesmk2 = Misilesmk2;
        unlocks.AbilitesRechargeTimeMk2 = AbilitesRechargeTimeMk2;


        // JsonUtility writes every public field of TechUnlocks, so the file always ends up with
        // all 29 keys.
        jsonString = JsonUtility.ToJson(unlocks);
        File.WriteAllText(filePath, jsonString);
        // Called after the file is written, so anything ChequeoDeMejorasCompradas reads from the
        // file already sees the new flags. It throws if OnEnable has not yet set TechStatus.
        TechStatus.ActualizacionDeTechUnlocks();
        
        // Runs last, after the tech flags are on disk and TechStatus is updated.
        userData.Instance.SaveToSTARS();
        

    }
    #region Unlock Funciones
    #region Buy buttons on the Tech Tree Unlock Funciones
    /// <summary>
    /// Every Unlock method follows this shape. For example, with 5 stars and a price of 3 the check
    /// passes: the flag becomes 1, stars drop to 2, the light turns on, the buttons are re-checked
    /// and the success sound plays. With 2 stars only the failure sound plays and nothing changes.
    /// </summary>
    public void UnlockTeslaCoilmk1()
    {
        if (userData.stars >= teslaCoilmk1Price)
        {
            // The method does not test whether the flag is already 1. Hiding the Buy button is
            // what stops a second charge for the same upgrade.
            teslaCoilmk1ButtonBuy.gameObject.SetActive(false);
            teslaCoilmk1 = 1;
            userData.stars -= teslaCoilmk1Price;
            teslaCoilmk1Luz.GetComponent<Image>().enabled = true;
            // Called right away so the next nodes open on this frame, instead of waiting up to
            // half a second for the repeating call.
            ChequeoInactiveBotonesComprados();
            upgradeComplete.Play();
        }
        else
        {
            notMonetSound.Play();
            
        }
    }
    /// <summary>
    /// Same purchase steps as UnlockTeslaCoilmk1, using the Tesla mk3 price, flag, Buy button and
    /// light.
    /// </summary>
    public void UnlockTeslaCoilmk3()
    {
        if (userData.stars >= teslaCoilmk3Price)
        {
            teslaCoilmk3ButtonBuy.gameObject.SetActive(false);
            teslaCoilmk3 = 1;
            userData.stars -= teslaCoilmk3Price;
            teslaCoilmk3Luz.GetComponent<Image>().enabled = true;
            ChequeoInactiveBotonesComprados();
            upgradeComplete.Play();

        }
        else
        {
            notMonetSound.Play();

        }
    }
    /// <summary>
    /// The Grinder mk1 members are named GrinderPrice, GrinderButtonBuy and Grinder1Luz, without
    /// mk1.
    /// </summary>
    public void UnlockGrindermk1()
    {
        if (userData.stars >= GrinderPrice)
        {
            GrinderButtonBuy.gameObject.SetActive(false);
            Grindermk1 = 1;
            userData.stars -= GrinderPrice;
            Grinder1Luz.GetComponent<Image>().enabled = true;
            ChequeoInactiveBotonesComprados();
            upgradeComplete.Play();

        }
        else
        {
            notMonetSound.Play();

        }


    }
    public void UnlockGrindermk3()
    {
        if (userData.stars >= Grindermk3Price)
        {
            Grindermk3ButtonBuy.gameObject.SetActive(false);
            Grindermk3 = 1;
            userData.stars -= Grindermk3Price;
            Grinder3Luz.GetComponent<Image>().enabled = true;
            ChequeoInactiveBotonesComprados();
            upgradeComplete.Play();

        }
        else
        {
            notMonetSound.Play();

        }
    }
    /// <summary>
    /// The AA mk1 members are likewise AAPrice, AAButtonBuy and AA1Luz.
    /// </summary>
    public void UnlockAAmk1()
    {
        if (userData.stars >= AAPrice)
        {
            AAButtonBuy.gameObject.SetActive(false);
            AAmk1 = 1;  
            userData.stars -= AAPrice;
            AA1Luz.GetComponent<Image>().enabled = true;
            ChequeoInactiveBotonesComprados();
            upgradeComplete.Play();

        }
        else
        {
            notMonetSound.Play();

        }

    }
    public void UnlockAAmk3()
    {
        if (userData.stars >= AAmk3Price)
        {
            AAmk3ButtonBuy.gameObject.SetActive(false);
            AAmk3 = 1;
            userData.stars -= AAmk3Price;
            AAmk3Luz.GetComponent<Image>().enabled = true;
            ChequeoInactiveBotonesComprados();
            upgradeComplete.Play();

        }
        else
        {
            notMonetSound.Play();

        }

    }
    /// <summary>
    /// The flag is wallmk3 in lower case, while the price is wallMk3Price and the JSON key is
    /// Wallmk3.
    /// </summary>
    public void UnlockWallmk3()
    {
        if (userData.stars >= wallMk3Price)
        {
            wallmk3ButtonBuy.gameObject.SetActive(false);
            wallmk3 = 1;
            userData.stars -= wallMk3Price;
            wallmk3Luz.GetComponent<Image>().enabled = true;
            ChequeoInactiveBotonesComprados();
            upgradeComplete.Play();

        }
        else
        {
            notMonetSound.Play();

        }

    }
    public void UnlockTanksMk1()
    {
        if (userData.stars >= TankMk1Price)
        {
            TankMk1ButtonBuy.gameObject.SetActive(false);
            TankMk1 = 1;
            userData.stars -= TankMk1Price;
            TankMk1Luz.GetComponent<Image>().enabled = true;
            ChequeoInactiveBotonesComprados();
            upgradeComplete.Play();

        }
        else
        {
            notMonetSound.Play();

        }

    }
    public void UnlockTanksMk2()
    {
        if (userData.stars >= TankMk2Price)
        {
            TankMk2ButtonBuy.gameObject.SetActive(false);
            TankMk2 = 1;
            userData.stars -= TankMk2Price;
            TankMk2Luz.GetComponent<Image>().enabled = true;
            ChequeoInactiveBotonesComprados();
            upgradeComplete.Play();

        }
        else
        {
            notMonetSound.Play();

        }
    }
    public void UnlockTanksArmorMk1()
    {
        if (userData.stars >= TankArmorMk1Price)
        {
            TankArmorMk1ButtonBuy.gameObject.SetActive(false);
            TankArmorMk1 = 1;
            userData.stars -= TankArmorMk1Price;
            TankArmorMk1Luz.GetComponent<Image>().enabled = true;
            ChequeoInactiveBotonesComprados();
            upgradeComplete.Play();

        }
        else
        {
            notMonetSound.Play();

        }
    }
    public void UnlockDronesMk1()
    {
        if (userData.stars >= DronesMk1Price)
        {
            DronesMk1ButtonBuy.gameObject.SetActive(false);
            DronesMk1 = 1;
            userData.stars -= DronesMk1Price;
            DronesMk1Luz.GetComponent<Image>().enabled = true;
            ChequeoInactiveBotonesComprados();
            upgradeComplete.Play();

        }
        else
        {
            notMonetSound.Play();

        }
    }
    public void UnlockDronesMk2()
    {
        if (userData.stars >= DronesMk2Price)
        {
            DronesMk2ButtonBuy.gameObject.SetActive(false);
            DronesMk2 = 1;
            userData.stars -= DronesMk2Price;
            DronesMk2Luz.GetComponent<Image>().enabled = true;
            ChequeoInactiveBotonesComprados();
            upgradeComplete.Play();

        }
        else
        {
            notMonetSound.Play();

        }
    }
    public void UnlockDronesBatteryMk1()
    {
        if (userData.stars >= DronesBatteryMk1Price)
        {
            DronesBatteryMk1ButtonBuy.gameObject.SetActive(false);
            DronesBatteryMk1 = 1;
            userData.stars -= DronesBatteryMk1Price;
            DronesBatteryMk1Luz.GetComponent<Image>().enabled = true;
            ChequeoInactiveBotonesComprados();
            upgradeComplete.Play();

        }
        else
        {
            notMonetSound.Play();

        }
    }
    public void UnlockFrozenRayMk1()
    {
        if (userData.stars >= FrozenMk1Price)
        {
            FrozenMk1ButtonBuy.gameObject.SetActive(false);
            FrozenMk1 = 1;
            userData.stars -= FrozenMk1Price;
            FrozenMk1Luz.GetComponent<Image>().enabled = true;
            ChequeoInactiveBotonesComprados();
            upgradeComplete.Play();

        }
        else
        {
            notMonetSound.Play();

        }
    }
    public void UnlockFrozenRayMk2()
    {
        if (userData.stars >= FrozenMk2Price)
        {
            FrozenMk2ButtonBuy.gameObject.SetActive(false);
            FrozenMk2 = 1;
            userData.stars -= FrozenMk2Price;
            FrozenMk2Luz.GetComponent<Image>().enabled = true;
            ChequeoInactiveBotonesComprados();
            upgradeComplete.Play();

        }
        else
        {
            notMonetSound.Play();

        }
    }
    /// <summary>
    /// Buys the FrozenTimeMk1 flag; its price label field is named FrozenMk1TimePriceText.
    /// </summary>
    public void UnlockFrozenRayTimeMk1()
    {
        if (userData.stars >= FrozenTimeMk1Price)
        {
            FrozenTimeMk1ButtonBuy.gameObject.SetActive(false);
            FrozenTimeMk1 = 1;
            userData.stars -= FrozenTimeMk1Price;
            FrozenTimeMk1Luz.GetComponent<Image>().enabled = true;
            ChequeoInactiveBotonesComprados();
            upgradeComplete.Play();

        }
        else
        {
            notMonetSound.Play();

        }
    }
    /// <summary>
    /// Works on the AbilitesRechargeTimeMk2 members even though the method name has no Mk2.
    /// </summary>
    public void UnlockAbilitesRechargeTime()
    {
        if (userData.stars >= AbilitesRechargeTimeMk2Price)
        {
            AbilitesRechargeTimeMk2ButtonBuy.gameObject.SetActive(false);
            AbilitesRechargeTimeMk2 = 1;
            userData.stars -= AbilitesRechargeTimeMk2Price;
            AbilitesRechargeTimeMk2Luz.GetComponent<Image>().enabled = true;
            ChequeoInactiveBotonesComprados();
            upgradeComplete.Play();

        }
        else
        {
            notMonetSound.Play();

        }
    }
    public void UnlockONUmk1()
    {
        if (userData.stars >= ONUBountymk1Price)
        {
            ONUBountymk1ButtonBuy.gameObject.SetActive(false);
            ONUBountymk1 = 1;
            userData.stars -= ONUBountymk1Price;
            ONUBountymk1Luz.GetComponent<Image>().enabled = true;
            ChequeoInactiveBotonesComprados();
            upgradeComplete.Play();

        }
        else
        {
            notMonetSound.Play();

        }
    }
    public void UnlockONUmk2()
    {
        if (userData.stars >= ONUBountymk2Price)
        {
            ONUBountymk2ButtonBuy.gameObject.SetActive(false);
            ONUBountymk2 = 1;
            userData.stars -= ONUBountymk2Price;
            ONUBountymk2Luz.GetComponent<Image>().enabled = true;
            ChequeoInactiveBotonesComprados();
            upgradeComplete.Play();

        }
        else
        {
            notMonetSound.Play();

        }
    }
    public void UnlockLABmk1()
    {
        if (userData.stars >= LABmk1Price)
        {
            LABmk1ButtonBuy.gameObject.SetActive(false);
            LABmk1 = 1;
            userData.stars -= LABmk1Price;
            LABmk1Luz.GetComponent<Image>().enabled = true;
            ChequeoInactiveBotonesComprados();
            upgradeComplete.Play();

        }
        else
        {
            notMonetSound.Play();

        }

    }
    public void UnlockLABmk2()
    {
        if (userData.stars >= LABmk2Price)
        {
            LABmk2ButtonBuy.gameObject.SetActive(false);
            LABmk2 = 1;
            userData.stars -= LABmk2Price;
            LABmk2Luz.GetComponent<Image>().enabled = true;
            ChequeoInactiveBotonesComprados();
            upgradeComplete.Play();

        }
        else
        {
            notMonetSound.Play();

        }

    }
    /// <summary>
    /// The price field here is Goldmk1price, with a lower-case p, unlike most other upgrades.
    /// </summary>
    public void UnlockGOLDmk1()
    {
        if (userData.stars >= Goldmk1price)
        {
            Goldmk1ButtonBuy.gameObject.SetActive(false);
            Goldmk1 = 1;
            userData.stars -= Goldmk1price;
            Goldmk1Luz.GetComponent<Image>().enabled = true;
            ChequeoInactiveBotonesComprados();
            upgradeComplete.Play();
        }
        else
        {
            notMonetSound.Play();

        }


    }
    public void UnlockGOLDmk2()
    {
        if (userData.stars >= Goldmk2price)
        {
            Goldmk2ButtonBuy.gameObject.SetActive(false);
            Goldmk2 = 1;
            userData.stars -= Goldmk2price;
            
            Goldmk2Luz.GetComponent<Image>().enabled = true;
            ChequeoInactiveBotonesComprados();
            upgradeComplete.Play();
        }
        else
        {
            notMonetSound.Play();

        }
    }
    /// <summary>
    /// Same steps as the other buy methods. The Buy button is hidden last here, but all of it
    /// happens inside one call, so the order makes no visible difference.
    /// </summary>
    public void UnlockSHIELDmk1()
    {
        if (userData.stars >= ShieldRegenmk1Price)
        {
            ShieldRegenmk1 = 1;
            userData.stars -= ShieldRegenmk1Price;
            ShieldRegenmk1Luz.GetComponent<Image>().enabled = true;
            ChequeoInactiveBotonesComprados();
            upgradeComplete.Play();
            ShieldRegenmk1ButtonBuy.gameObject.SetActive(false);
        }
        else
        {
            notMonetSound.Play();

        }
    }
    public void UnlockSHIELDmk2()
    {
        if (userData.stars >= ShieldRegenmk2Price)
        {
            ShieldRegenmk2ButtonBuy.gameObject.SetActive(false);
            ShieldRegenmk2 = 1;
            userData.stars -= ShieldRegenmk2Price;
            ShieldRegenmk2Luz.GetComponent<Image>().enabled = true;
            ChequeoInactiveBotonesComprados();
            upgradeComplete.Play();

        }
        else
        {
            notMonetSound.Play();

        }
    }
    public void UnlockMisilesmk1()
    {
        if (userData.stars >= Misilesmk1Price)
        {
            Misiles1ButtonBuy.gameObject.SetActive(false);
            Misilesmk1 = 1;
            userData.stars -= Misilesmk1Price;
            Misilesmk1Luz.GetComponent<Image>().enabled = true;
            ChequeoInactiveBotonesComprados();
            upgradeComplete.Play();

        }
        else
        {
            notMonetSound.Play();

        }

    }

    public void UnlockMisilesmk2()
    {
        if (userData.stars >= Misilesmk2Price)
        {
            Misiles2ButtonBuy.gameObject.SetActive(false);
            Misilesmk2 = 1;
            userData.stars -= Misilesmk2Price;
            
            Misilesmk2Luz.GetComponent<Image>().enabled = true;
            ChequeoInactiveBotonesComprados();
            upgradeComplete.Play();

        }
        else
        {
            notMonetSound.Play();

        }

    }

    #endregion
    #region buttons revisions
    /// <summary>
    /// Sets the tree buttons from the flags. Apart from Shield mk1 and Tesla mk1, it only turns a
    /// button on when its prerequisites are met and off once it is bought. It never turns a button
    /// off because its prerequisites are unmet, so locked nodes rely on their starting state.
    /// Blocks run top to bottom, and a later block overrides an earlier one in the same pass.
    /// </summary>
    public void ChequeoInactiveBotonesComprados() // checar que botones estan comprados e activarlos o desactivarlos
    {
        //#Compras
        #region SHIELD MK COMPRAS
        // Shield Regme Chequeo
        if (ShieldRegenmk1 == 0)
        {
            // Shield mk1 is the root of one branch and is open whenever it is not bought.
            ShieldRegenmk1Button.interactable = true;
        }
        else
        {
            ShieldRegenmk1Button.interactable = false;
        }
        #endregion
        #region SHIELD MK1 SHOW AND COMPRA GOLD  LAB

        // Buying Shield mk1 opens both Gold mk1 and LAB mk1. The next two blocks close each one
        // again if it is already bought, which is why they must stay below this one.
        if (ShieldRegenmk1 == 1) // cuando el shield esta comprado te da acceso a un poder
        {
            // Gold 
            Goldmk1Button.interactable = true;
            // Lab
            LABmk1Button.interactable = true;
        }
        #endregion
        #region GOLD COMPRAS
        // Runs after the Shield block, so a bought Gold mk1 ends the pass non-interactable even
        // though the Shield block just enabled it.
        if (Goldmk1 == 1)
        {
            Goldmk1Button.interactable = false;
        }
        #endregion
        #region LAB COMPRAS
        if (LABmk1 == 1)
        {
            LABmk1Button.interactable = false;
        }
        #endregion
        #region GOLD + LAB = ONU
        // ONU mk1 needs both Gold mk1 and LAB mk1; owning only one of them leaves its button as it
        // was.
        if (Goldmk1 == 1 && LABmk1 == 1)
        {
            ONUBountymk1Button.interactable = true;
        }
        #endregion
        #region ONU COMPRAS
        // ONU mk1 is followed by Missiles mk1. Missiles mk1 then opens Gold mk2 and LAB mk2, Gold
        // mk2 opens ONU mk2 and LAB mk2 opens Missiles mk2.
        if (ONUBountymk1 == 1) // te da cash for doing me likey
        {
            ONUBountymk1Button.interactable = false;
            Misiles1Button.interactable = true;

        }
        #endregion
        #region MISILES COMPRAS

        if (Misilesmk1 == 1) // Missiles hace mas cash
        {
            Misiles1Button.interactable = false;
            Goldmk2Button.interactable = true;
            LABmk2Button.interactable = true;
        }
        #endregion
        #region GOLD COMPRAS
        if (Goldmk2 == 1)
        {
            Goldmk2Button.interactable = false;
            ONUBountymk2Button.interactable = true;
        }
        #endregion
        #region LAB COMPRAS
        if (LABmk2 == 1)
        {
            LABmk2Button.interactable = false;
            Misiles2Button.interactable = true;
        }
        #endregion
        #region ONU COMPRAS
        // Abilities recharge opens from either ONU mk2 or Missiles mk2, so finishing one of the
        // two paths is enough.
        if (ONUBountymk2 == 1)
        {
            ONUBountymk2Button.interactable = false;
            AbilitesRechargeTimeMk2Button.interactable = true;
        }
        #endregion
        #region MISILES COMPRAS
        if (Misilesmk2 == 1)
        {
            Misiles2Button.interactable = false;
            AbilitesRechargeTimeMk2Button.interactable = true;
        }
        #endregion
        #region ABILITIES RECHARGE COMPRAS
        // Bought last on this branch, so it only closes its own button.
        if (AbilitesRechargeTimeMk2 == 1)
        {
            AbilitesRechargeTimeMk2Button.interactable = false;
        }
        #endregion
        #region ABilies del EQUIPO
        #region TESLA 1 CHEQUEO COMPRAS 
        // Tesla mk1 is the root of the second branch, open whenever it is not bought.
        if (teslaCoilmk1 == 0)
        {
            teslaCoilmk1Button.interactable = true;
        }
        else
        {
            teslaCoilmk1Button.interactable = false;
        }
        #endregion
        #region SHOW BUTTONS DESPUES DE TESLA 1 
        // Tesla mk1 opens three branches at once: Tank mk1, AA mk1 and Grinder mk1.
        if (teslaCoilmk1 == 1) // Shield nuevo
        {
            teslaCoilmk1Button.interactable = false;
            TankMk1Button.interactable = true;
            AAButton.interactable = true;
            GrinderButton.interactable = true;
        }
        else
        {

        }
        #endregion
        #region Tank 1 abiltiy
        // Tank mk1, Drones mk1, Tank mk2 and Drones mk2 form a single chain, each purchase opening
        // the next one.
        if (TankMk1 == 1)
        {
            TankMk1Button.interactable = false;
            DronesMk1Button.interactable = true;
        }
        #endregion
        #region DRone 1 ability 
        if (DronesMk1 == 1)
        {
            DronesMk1Button.interactable = false;
            TankMk2Button.interactable = true;
        }
        #endregion
        #region TAnk 2
        if (TankMk2 == 1)
        {
            TankMk2Button.interactable = false;
            DronesMk2Button.interactable = true;

        }
        #endregion
        #region Drone 2
        if (DronesMk2 == 1)
        {

            DronesMk2Button.interactable = false;
            // aqui nomas no hay nada :V

        }
        #endregion
        #region Grinder mk1 ability
        // Grinder mk1 leads only to Grinder mk3, which opens nothing further.
        if (Grindermk1 == 1)
        {
            GrinderButton.interactable = false;
            Grindermk3Button.interactable = true;
        }
        #endregion
        #region Grinder mk3 ability
        if (Grindermk3 == 1)
        {
            Grindermk3Button.interactable = false;

        }
        #endregion
        #region AA mk1 ability
        // AA mk1 opens both AA mk3 and Wall mk3. AA mk3 ends there, while Wall mk3 continues the
        // tree.
        if (AAmk1 == 1)
        {
            AAButton.interactable = false;
            AAmk3Button.interactable = true;
            wallmk3Button.interactable = true;
        }
        #endregion
        #region AA mk3 ability
        if (AAmk3 == 1)
        {
            AAmk3Button.interactable = false;

        }
        #endregion
        #region Wall mk3 abiltiy
        // Wall mk3 opens Tesla mk3, which leads to Tank Armor mk1, and Frozen mk1, which starts
        // the longest chain.
        if (wallmk3 == 1)
        {
            wallmk3Button.interactable = false;
            teslaCoilmk3Button.interactable = true;
            FrozenMk1Button.interactable = true;
        }
        #endregion
        #region Tesla 3 ability
        if (teslaCoilmk3 == 1)
        {
            teslaCoilmk3Button.interactable = false;
            TankArmorMk1Button.interactable = true;

        }
        #endregion
        #region TankArmor mk 1 Ability
        if (TankArmorMk1 == 1)
        {
            TankArmorMk1Button.interactable = false;
            // aqui tampoco hay nada
        }
        #endregion

        #region FrozemMk1 ability
        // Frozen mk1, Shield mk2, Drones Battery mk1, Frozen Time mk1 and Frozen mk2 are bought
        // strictly in that order.
        if (FrozenMk1 == 1)
        {
            FrozenMk1Button.interactable = false;
            ShieldRegenmk2Button.interactable = true;

        }
        #endregion

        #region ShielMk2 ability
        if (ShieldRegenmk2 == 1)
        {
            ShieldRegenmk2Button.interactable = false;
            DronesBatteryMk1Button.interactable = true;
        }
        #endregion
        #region DroneBatteryMk1 ability
        if (DronesBatteryMk1 == 1)
        {
            FrozenTimeMk1Button.interactable = true;
            DronesBatteryMk1Button.interactable = false;
        }
        #endregion

        #region FrozenRayTimeMk1 ability
        if (FrozenTimeMk1 == 1)
        {
            FrozenTimeMk1Button.interactable = false;
            FrozenMk2Button.interactable = true;

        }
        #endregion

        #region FrozenRayMk2 ability
        if (FrozenMk2 == 1)
        {
            FrozenMk2Button.interactable = false;

        }
        #endregion
        #endregion
    }
    #endregion
    #region chequeo de Luces de Prender juego

    /// <summary>
    /// Sets each light Image from its flag: enabled only when the flag is exactly 1, disabled
    /// otherwise. Unlike the button check, it also switches lights off, so after RESET every light
    /// goes dark.
    /// </summary>
    public void ChequeodeLucess() /// checamos si ya estan prendidos o no estan prendidos
    {

        #region Tesla Coil 1
        // The same if/else pattern repeats for all 27 flags. An upgrade added to the tree needs
        // its own block here, or its light keeps whatever state it last had.
        if (teslaCoilmk1 == 1)
        {
            teslaCoilmk1Luz.GetComponent<Image>().enabled = true;

        }
        else
        {
            teslaCoilmk1Luz.GetComponent<Image>().enabled = false;
        }
        #endregion
        #region Tesla Coil 3
        if (teslaCoilmk3 == 1)
        {
            teslaCoilmk3Luz.GetComponent<Image>().enabled = true;

        }
        else
        {
            teslaCoilmk3Luz.GetComponent<Image>().enabled = false;
        }
        #endregion
        #region Grinder mk1
        if (Grindermk1 == 1)
        {
            Grinder1Luz.GetComponent<Image>().enabled = true;

        }
        else
        {
            Grinder1Luz.GetComponent<Image>().enabled = false;
        }
        #endregion
        #region Grinder mk3
        if (Grindermk3 == 1)
        {
            Grinder3Luz.GetComponent<Image>().enabled = true;

        }
        else
        {
            Grinder3Luz.GetComponent<Image>().enabled = false;
        }
        #endregion
        #region AA mk1
        if (AAmk1 == 1)
        {
            AA1Luz.GetComponent<Image>().enabled = true;

        }
        else
        {
            AA1Luz.GetComponent<Image>().enabled = false;
        }
        #endregion
        #region AA mk3
        if (AAmk3 == 1)
        {
            AAmk3Luz.GetComponent<Image>().enabled = true;

        }
        else
        {
            AAmk3Luz.GetComponent<Image>().enabled = false;
        }
        #endregion
        #region wall mk3 Luz
        if (wallmk3 == 1)
        {
            wallmk3Luz.GetComponent<Image>().enabled = true;

        }
        else
        {
            wallmk3Luz.GetComponent<Image>().enabled = false;
        }
        #endregion
        #region Tank mk1 Luz
        if (TankMk1 == 1)
        {
            TankMk1Luz.GetComponent<Image>().enabled = true;

        }
        else
        {
            TankMk1Luz.GetComponent<Image>().enabled = false;
        }
        #endregion
        #region Tank mk2 Luz
        if (TankMk2 == 1)
        {
            TankMk2Luz.GetComponent<Image>().enabled = true;

        }
        else
        {
            TankMk2Luz.GetComponent<Image>().enabled = false;
        }
        #endregion
        #region Tank armor mk1 Luz
        if (TankArmorMk1 == 1)
        {
            TankArmorMk1Luz.GetComponent<Image>().enabled = true;

        }
        else
        {
            TankArmorMk1Luz.GetComponent<Image>().enabled = false;
        }
        #endregion
        #region DronesMk1 Luz
        if (DronesMk1 == 1)
        {
            DronesMk1Luz.GetComponent<Image>().enabled = true;

        }
        else
        {
            DronesMk1Luz.GetComponent<Image>().enabled = false;
        }
        #endregion
        #region DronesMk2 Luz
        if (DronesMk2 == 1)
        {
            DronesMk2Luz.GetComponent<Image>().enabled = true;

        }
        else
        {
            DronesMk2Luz.GetComponent<Image>().enabled = false;
        }
        #endregion
        #region DronesBatteryMk1 Luz
        if (DronesBatteryMk1 == 1)
        {
            DronesBatteryMk1Luz.GetComponent<Image>().enabled = true;

        }
        else
        {
            DronesBatteryMk1Luz.GetComponent<Image>().enabled = false;
        }
        #endregion
        #region FrozenMk1 Luz
        if (FrozenMk1 == 1)
        {
            FrozenMk1Luz.GetComponent<Image>().enabled = true;

        }
        else
        {
            FrozenMk1Luz.GetComponent<Image>().enabled = false;
        }
        #endregion
        #region FrozenMk2 Luz
        if (FrozenMk2 == 1)
        {
            FrozenMk2Luz.GetComponent<Image>().enabled = true;

        }
        else
        {
            FrozenMk2Luz.GetComponent<Image>().enabled = false;
        }
        #endregion
        #region FrozenTimeMk1 Luz
        if (FrozenTimeMk1 == 1)
        {
            FrozenTimeMk1Luz.GetComponent<Image>().enabled = true;

        }
        else
        {
            FrozenTimeMk1Luz.GetComponent<Image>().enabled = false;
        }
        #endregion
        #region ShieldRegenmk1 Luz
        if (ShieldRegenmk1 == 1)
        {
            ShieldRegenmk1Luz.GetComponent<Image>().enabled = true;

        }
        else
        {
            ShieldRegenmk1Luz.GetComponent<Image>().enabled = false;
        }
        #endregion
        #region ShieldRegenmk2 Luz
        if (ShieldRegenmk2 == 1)
        {
            ShieldRegenmk2Luz.GetComponent<Image>().enabled = true;

        }
        else
        {
            ShieldRegenmk2Luz.GetComponent<Image>().enabled = false;
        }
        #endregion
        #region ONUMK1 Luz
        if (ONUBountymk1 == 1)
        {
            ONUBountymk1Luz.GetComponent<Image>().enabled = true;

        }
        else
        {
            ONUBountymk1Luz.GetComponent<Image>().enabled = false;
        }
        #endregion
        #region OnuMk2 Luz
        if (ONUBountymk2 == 1)
        {
            ONUBountymk2Luz.GetComponent<Image>().enabled = true;

        }
        else
        {
            ONUBountymk2Luz.GetComponent<Image>().enabled = false;
        }
        #endregion
        #region Gold mk1 Luz
        if (Goldmk1 == 1)
        {
            Goldmk1Luz.GetComponent<Image>().enabled = true;

        }
        else
        {
            Goldmk1Luz.GetComponent<Image>().enabled = false;
        }
        #endregion
        #region Gold mk2 Luz
        if (Goldmk2 == 1)
        {
            Goldmk2Luz.GetComponent<Image>().enabled = true;

        }
        else
        {
            Goldmk2Luz.GetComponent<Image>().enabled = false;
        }
        #endregion
        #region lab mk1 Luz
        if (LABmk1 == 1)
        {
            LABmk1Luz.GetComponent<Image>().enabled = true;

        }
        else
        {
            LABmk1Luz.GetComponent<Image>().enabled = false;
        }
        #endregion
        #region lab mk2 Luz
        if (LABmk2 == 1)
        {
            LABmk2Luz.GetComponent<Image>().enabled = true;

        }
        else
        {
            LABmk2Luz.GetComponent<Image>().enabled = false;
        }
        #endregion
        #region misiles mk1 Luz
        if (Misilesmk1 == 1)
        {
            Misilesmk1Luz.GetComponent<Image>().enabled = true;

        }
        else
        {
            Misilesmk1Luz.GetComponent<Image>().enabled = false;
        }
        #endregion
        #region misiles mk2 Luz
        if (Misilesmk2 == 1)
        {
            Misilesmk2Luz.GetComponent<Image>().enabled = true;

        }
        else
        {
            Misilesmk2Luz.GetComponent<Image>().enabled = false;
        }
        #endregion
        #region AbraxasUnlock Luz
        // This block drives the abilities recharge light.
        if (AbilitesRechargeTimeMk2 == 1)
        {
            AbilitesRechargeTimeMk2Luz.GetComponent<Image>().enabled = true;

        }
        else
        {
            AbilitesRechargeTimeMk2Luz.GetComponent<Image>().enabled = false;
        }
        #endregion
    }
    #endregion
    #region Borrar Todo Resetear
    /// <summary>
    /// Zeroes every flag, then refreshes the lights and buttons. Stars and the file are left alone;
    /// the reset reaches disk only if SaveTechUpgrades runs afterwards. Buttons already opened stay
    /// interactable, because the button check only opens unbought nodes and never closes them.
    /// </summary>
    public void RESET()
    {
        inicializadorDeValoresFalse();
        ChequeodeLucess();
        ChequeoInactiveBotonesComprados();
    }
    /// <summary>
    /// Sets all 27 flags owned by this component to 0. Awake runs it before loading, so any flag
    /// the loader does not assign keeps 0.
    /// </summary>
    public void inicializadorDeValoresFalse()
    {
        //#Valores
        #region Valores
        //##Tesla Coil para todo tipo de enemigos

        teslaCoilmk1 = 0;
        //##Tesla Coil para enemigo Blindados
        teslaCoilmk3 = 0;
        //##Grinder mata rápido enemigos blindados
        Grindermk1 = 0;
        //##Grinder mata rápido enemigos Escudados
        Grindermk3 = 0;
        //##AA mata enemigos rapido
        AAmk1 = 0;
        //##AA mata enemigos escudados rapido
        AAmk3 = 0;
        //##Wall mata enemigos blindados rapido
        wallmk3 = 0;

        //#Unidades de mov.
        #region UnidadesdeMov
        //##Tank Sigue atacando a su enemigo principal.
        TankMk1 = 0;
        //##Tank Seguimiento final, sigue al técnico de izquierda a derecha.
        TankMk2 = 0;
        //##Tank Blindados detienen la agresión del tanque
        TankArmorMk1 = 0;
        //##Drone sigue al tecnico al turno que escoja equipo inicial.
        DronesMk1 = 0;
        //##Drone sigue a la nave al inicio del nivel,segundos después regresa con técnico
        DronesMk2 = 0;
        //##Drone finaliza activación.

        DronesBatteryMk1 = 0;
        #endregion
        //#Poderes de técnico
        #region PoderesTecnico
        //##Técnico usa rayo escarcha prueba prefab nombre + escarcha ataque normal general por un segundo.

        FrozenMk1 = 0;
        //##Técnico usa rayo escarcha ataque 2, prueba prefab nombre +x3 escarcha ataque normal general por un segundo.?
        FrozenMk2 = 0;
        //##Técnico usa rayo escarcha más tiempo prueba prefab nombre+x3+t+ a etiqueta de enemigo.
        FrozenTimeMk1 = 0;
        //##Técnico usa shield regente prueba prefab nombre + escarcha ataque normal general por un segundo.
        ShieldRegenmk1 = 0;
        //##Técnico usa shield extendido prueba prefab nombre+x3+t+ a etiqueta de enemigo.  *Rechecar Valor Cuando cambie de nombre.
        ShieldRegenmk2 = 0;

        //##*etapa final enemigos tienen vida incluye todo lo anterior.
        LABmk1 = 0;
        // This is the last flag of the technician powers group; the support units and equipment
        // flags follow.
        LABmk2 = 0;
        #endregion
        //#Unidades de soporte
        #region UnidadesdeSOporte
        //##ONU Bounties otorga money por destruir a enemigos.
        ONUBountymk1 = 0;
        //##ONU Tecnico Bounties obtiene dinero del ataques de misiles del tecnico y tesla coils
        ONUBountymk2 = 0;
        //##Misiles son lanzados de la nave como baleos dada condición
        Misilesmk1 = 0;
        //##Misiles son lanzados evitando  las defensas del territorio
        Misilesmk2 = 0;

        #endregion
        //#Equipo
        #region Equipo
        //#Base soporte igual los unlock
        Goldmk1 = 0;
        //#Base dron de soporte
        Goldmk2 = 0;
        //##Aumenta tiempo de recargo para los poderes del Técnico prefab enfriamiento 1 a menos tiempo de cada poder.
        AbilitesRechargeTimeMk2 =0;
        #endregion
        #endregion

        #endregion
    }

    #endregion

    /// <summary>
    /// Writes each price into its label, so a price of 3 shows as "$ 3". It is called only at the
    /// start of Awake, so changing a price field at runtime does not update its label until this
    /// runs again.
    /// </summary>
    public void MostrarPrecios()
    {
        teslaCoilmk1PriceText.text = "$ " + teslaCoilmk1Price.ToString();
        teslaCoilmk3PriceText.text = "$ " + teslaCoilmk3Price.ToString();
        GrinderPriceText.text = "$ " + GrinderPrice.ToString();
        Grindermk3PriceText.text = "$ " + Grindermk3Price.ToString();
        AAPriceText.text = "$ " + AAPrice.ToString();
        AAmk3PriceText.text = "$ " + AAmk3Price.ToString();
        // This label and several below are built without the space after the dollar sign, so a
        // price of 3 shows as "$3".
        wallMk3PriceText.text = "$" + wallMk3Price.ToString();
        TankMk1PriceText.text = "$ " + TankMk1Price.ToString();
        TankMk2PriceText.text = "$ " + TankMk2Price.ToString();
        TankArmorMk1PriceText.text = "$" + TankArmorMk1Price.ToString();
        DronesMk1PriceText.text = "$" +DronesMk1Price.ToString();
        DronesMk2PriceText.text = "$" + DronesMk2Price.ToString();
        DronesBatteryMk1PriceText.text = "$" + DronesBatteryMk1Price.ToString();
        FrozenMk1PriceText.text = "$" + FrozenMk1Price.ToString();
        FrozenMk2PriceText.text = "$" + FrozenMk2Price.ToString();
        FrozenMk1TimePriceText.text = "$" + FrozenTimeMk1Price.ToString();
        ONUBountymk1PriceText.text = "$ " + ONUBountymk1Price.ToString();
        ONUBountymk2PriceText.text = "$ " + ONUBountymk2Price.ToString();
        Goldmk1PriceText.text = "$ " + Goldmk1price.ToString();
        Goldmk2PriceText.text = "$ " + Goldmk2price.ToString();
        ShieldRegenmk1PriceText.text = "$ "+ ShieldRegenmk1Price.ToString();
        ShieldRegenmk2PriceText.text = "$ " + ShieldRegenmk2Price.ToString();
        LABmk1PriceText.text = "$ " + LABmk1Price.ToString();
        LABmk2PriceText.text = "$ " + LABmk2Price.ToString();
        Misilesmk1PriceText.text = "$ " + Misilesmk1Price.ToString();
        Misilesmk2PriceText.text = "$ " + Misilesmk2Price.ToString();

        // The abilities recharge price is written last, with the same no-space format.
        AbilitesRechargeTimeMk2PriceText.text = "$" + AbilitesRechargeTimeMk2Price.ToString();
    }
}
