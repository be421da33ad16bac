/*
 * Shows build buttons according to unlock flags stored in TechUnlocks.json under streaming assets.
 * Each time the component is enabled it first resets the buttons to their default visibility, then
 * reads the file and turns on a button only when its flag equals exactly 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChequeoDeConstruccionesCompradas : MonoBehaviour
{
    public Button teslacoil;
    public Button wall;

    public Button AA;
    public Button Grinder;

    private string filePath;
    string jsonString;


    private void OnEnable()
    {
        // Reset must come first because the loader only switches buttons on; without it a button
        // shown on an earlier enable would stay visible.
        ButtonsOff(); 
        prenderLosBotonesDeLosComprados();
    }

    public void prenderLosBotonesDeLosComprados()
    {
        filePath = Application.streamingAssetsPath + "/TechUnlocks.json";
        jsonString = System.IO.File.ReadAllText(filePath);
        TechUnlocks loadedData = JsonUtility.FromJson<TechUnlocks>(jsonString);

        if(loadedData.teslaCoilmk1 == 1)
        {
            teslacoil.gameObject.SetActive(true);
        }
        if(loadedData.Grindermk1 == 1)
        {
            Grinder.gameObject.SetActive(true);
        }
        if(loadedData.AAmk1 == 1)
        {
            AA.gameObject.SetActive(true);
        }
    }

    public void ButtonsOff()
    {
        teslacoil.gameObject.SetActive(false);
        wall.gameObject.SetActive(true);
        AA.gameObject.SetActive(false);
        Grinder.gameObject.SetActive(false);
    }
    /// <summary>
    /// Only three of these fields are read here; fields absent from the JSON stay 0, which keeps
    /// their buttons hidden.
    /// </summary>
    public class TechUnlocks
    {
        public int teslaCoilmk1;
        public int Grindermk1;
        public int AAmk1;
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
        public TechUnlocks()
        {

        }
    }
}
