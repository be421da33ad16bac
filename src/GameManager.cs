/*
 * Ends a level and pays out its rewards. Update watches the shared base health and calls EndGame
 * once it reaches zero, while WinLevel handles victory, optionally after a cinematic delay. Each
 * ending path reads the JSON save from the streaming assets folder, adds gold, kills and tech
 * points, and writes the file back. The gold and tech points are scaled by multipliers that Awake
 * builds from purchased upgrades. The static Gold and killCount are read at the end and zeroed in
 * Awake, OnEnable and Start. Coroutines then count the paid numbers up on the win or lose screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;

public class GameManager : MonoBehaviour
{


    /// <summary>
    /// Shared by every save method. Each one sets it before reading, so no call depends on an
    /// earlier one.
    /// </summary>
    string filePath;
    string jsonString;


    public Texture2D cursor;
    public bool isSurvivialStage;
    /// <summary>
    /// Static, so it outlives a scene load. Start clears it for each new level.
    /// </summary>
    public static bool GameIsOver;

    /// <summary>
    /// Field names are the JSON keys. JsonUtility leaves a field at its default when its key is
    /// absent and writes every public field back.
    /// </summary>
    [System.Serializable]
    public class User01SaveData

    {
        public float stars;
        public float starsBank;
        public float Gold;
        public int levelsUnlock;
        public int killCount;



        public bool isFirstGame;
        public int TankCount;
        public int ChopperCount;
    }





    [Header("GAME OVER MENU")]
    public GameObject gameOverUI;
    public Button closeDeploy;

    [Header("WIN MENU")]
    public GameObject completeLevelUI;
    [Header("WIN Cinematics")]
    public bool CinematicEndingWIN;
    public GameObject CinematicEndingWinGO;
    /// <summary>
    /// Seconds between starting the win cinematic and paying out.
    /// </summary>
    public float timeToWinMenuUp = 10f;

    /// <summary>
    /// Static, so values survive scene loads until one of the three resets runs.
    /// </summary>
    public static float Gold;
    public static int killCount;
    /// <summary>
    /// Tech points paid by the last star calculation, after the lab multiplier and cap. The star
    /// counters read this value.
    /// </summary>
    private float TotalTechPointsToAdd;
    public float timeToDisplayNumbers = 0.7f;

    [Header("WIN UI TEXT")]
    public Text GoldFinalTextWIN;
    public Text StarsFinalTextWIN;
    public Text killCountFinalTextWIN;
    public GameObject Star1;
    public GameObject Star2;
    public GameObject Star3;

    [Header("LOSE UI TEXT")]
    public Text GoldFinalTextLOSE;
    public Text StarsFinalTextLOSE;
    public Text killCountFinalTextLOSE;

    public static ChequeoDeMejorasCompradas TechStatus;
    private float goldInterestUpgrade;
    private float LABUpgrade;
    private float TotalTechPoints;

    private void Awake()
    {
        TechStatus = ChequeoDeMejorasCompradas.Instance;
        // Gold multiplier: 1, plus 0.2 for the first upgrade and 0.3 for the second, so 1.5 with
        // both.
        goldInterestUpgrade = 1f;

        //Change Gold value in Level here.
        if (TechStatus != null)
        {
            if (TechStatus.Goldmk1 == 1)
            {
                goldInterestUpgrade = goldInterestUpgrade + 0.2f;
                
            }

            if (TechStatus.Goldmk2 == 1)
            {
                
                goldInterestUpgrade = goldInterestUpgrade + 0.3f;

            }

        

        }
        else
        {
            Debug.Log("No esta levantando user data GOLD" + TechStatus);
        }


        ////////////////////////////CHANGE STARS AFTER HERE

        LABUpgrade = 1f;

        //Change Stars value in Level here.
        if (TechStatus != null)
        {
            // The lab multiplier for tech points stacks the same way: 1.5 with the first upgrade,
            // 2.4 with both.
            if (TechStatus.LABmk1 == 1)
            {
                LABUpgrade = LABUpgrade + 0.5f;

            }

            if (TechStatus.LABmk2 == 1)
            {

                LABUpgrade = LABUpgrade + 0.9f;

            }



        }
        else
        {
            Debug.Log("No esta levantando user data TECH LABB" + TechStatus);
        }

        // Zeroed again in OnEnable and Start, so nothing left over from a previous level is paid.
        resetValuesGoldStars();
    }

    private void OnEnable()
    {
        resetValuesGoldStars();
    }

    // Use this for initialization
    void Start () {
        TechStatus = ChequeoDeMejorasCompradas.Instance;
        GameIsOver = false;
        resetValuesGoldStars();
    }

    // Update is called once per frame
    void Update()
    {

        /////////CHEAT!!!!!
        if (Input.GetKeyDown(KeyCode.Insert))
        {
            // Insert forces the loss path and Home the win path, and both write rewards to the
            // save.
            EndGame();
        }
        if (Input.GetKeyDown(KeyCode.Home))
        {
            WinLevel();
        }
        /////////CHEAT!!!!!

        if (Base.BaseHP <= 0f && !GameIsOver)
        {
            // Set before EndGame so this branch runs once per loss, even while HP stays at or
            // below zero.
            GameIsOver = true;
            EndGame();

        }

    }


    public void EndGame()
    {
        // Runs the close button's click listeners, if one is assigned, before the game-over screen
        // shows.
        if (closeDeploy != null)
        {
            closeDeploy.onClick.Invoke();
           

        }

        // Survival stages keep a third of the scaled gold, other stages a fifth.
        if (isSurvivialStage == true)
        {
             GoldAndKillsSurvival();

        }
        else
        {
            GoldAndKillsLose();
        }

        
        GameIsOver = true;
        // Runs after the gold pass. Both reread and rewrite the save file, so neither overwrites
        // the other's changes. When reached from Update, base HP is at most zero, so only kills
        // earn tech points.
        starSystem();
        gameOverUI.SetActive(true);

        
    }

    public void EndGameHouseHold()
    {

        GameIsOver = true;
        // Flat one-star payout, with no gold or kills written.
        starSystemHouseHolds();
        gameOverUI.SetActive(true);

    }

    public void WinLevel()
    {
        // During the cinematic wait GameIsOver stays false, so Update can still end the game if
        // base HP falls to zero first.
        if (CinematicEndingWIN)
        {
            CinematicEndingWinGO.SetActive(true);
            StartCoroutine(timeAfterCinematicWin());
        }

        else
        {
            GameIsOver = true;
            // The star calculation runs first, so TotalTechPointsToAdd is set before
            // GoldAndKillsWin starts the counters.
            starSystem();
            completeLevelUI.SetActive(true);
            GoldAndKillsWin();

            

        }

    }

    public void starSystem()
    {

        //Lets read the file and return the string
        filePath = Application.streamingAssetsPath + "/User01SaveData.json";
        // If the file is missing or unreadable, this throws and nothing after it runs, including
        // the save.
        jsonString = File.ReadAllText(filePath);
        //Lets read the file and return the string

        User01SaveData starsUser = JsonUtility.FromJson<User01SaveData>(jsonString);

        // HP tiers: at least 475 gives 3 stars and 250 points, 251 to under 475 gives 2 stars and
        // 150, 1 to under 251 gives 1 star and 100.
        if (Base.BaseHP >= 475)
        {
            Star1.SetActive(true);
           
            Star2.SetActive(true);
         
            Star3.SetActive(true);
            TotalTechPoints += 250;


        }

        else if (Base.BaseHP >= 251)
        {
            Star1.SetActive(true);
            
            Star2.SetActive(true);
            TotalTechPoints += 150;

        }

        else if (Base.BaseHP >= 1)
        {
            Star1.SetActive(true);
            TotalTechPoints += 100;

        }


        //COMPUTE TOTAL STARS
        TotalTechPoints = TotalTechPoints+(killCount/2f);
        // Kills add half a point each before the lab multiplier. Three stars, 40 kills and both
        // lab upgrades give (250 + 20) × 2.4 = 648.
        TotalTechPointsToAdd = TotalTechPoints * LABUpgrade;

        // Any result from 700 up pays exactly 750, so 300 × 2.4 = 720 becomes 750.
        if (TotalTechPointsToAdd >= 700)
        {
            TotalTechPointsToAdd = 750;
           
        }
        StartCoroutine(AnimateTextStarsFinalTextWIN());
        // The running total and the spendable bank both grow by the same amount.
        starsUser.stars += TotalTechPointsToAdd;
        starsUser.starsBank += TotalTechPointsToAdd;


        //SAVE
        jsonString = JsonUtility.ToJson(starsUser);
        // Overwrites the whole file with the updated object.
        File.WriteAllText(filePath, jsonString);

    }


    public void starSystemHouseHolds()
    {

        //Lets read the file and return the string
        filePath = Application.streamingAssetsPath + "/User01SaveData.json";
        jsonString = File.ReadAllText(filePath);
        //Lets read the file and return the string

        User01SaveData starsUser = JsonUtility.FromJson<User01SaveData>(jsonString);

      
            Star1.SetActive(true);
            // Added to whatever TotalTechPoints already holds, so a second call in the same level
            // adds again.
            TotalTechPoints += 100;



        //COMPUTE TOTAL STARS
        TotalTechPoints = TotalTechPoints + (killCount / 2f);
        TotalTechPointsToAdd = TotalTechPoints * LABUpgrade;

        if (TotalTechPointsToAdd >=700 )
        {
            TotalTechPointsToAdd = 750;
        }
        StartCoroutine(AnimateTextStarsFinalTextLOSE());
        starsUser.stars += TotalTechPointsToAdd;
        starsUser.starsBank += TotalTechPointsToAdd;


        //SAVE
        jsonString = JsonUtility.ToJson(starsUser);
        File.WriteAllText(filePath, jsonString);

    }

    public void GoldAndKillsWin()
    {
      
        //Lets read the file and return the string
        filePath = Application.streamingAssetsPath + "/User01SaveData.json";
        jsonString = File.ReadAllText(filePath);
        //Lets read the file and return the string

        User01SaveData GoldKills = JsonUtility.FromJson<User01SaveData>(jsonString);

        // Scaled gold is clamped to 100–500. 80 × 1.5 = 120 stays, 400 × 1.5 = 600 becomes 500,
        // and no gold at all still pays 100.
        Gold = Gold * goldInterestUpgrade;

        if(Gold <= 100)
        {
            Gold = 100;
        }

        if (Gold >= 500)
        {
            Gold = 500;
        }

        // Gold now holds the amount paid, which the gold counter shows.
        GoldKills.Gold += Gold;
        GoldKills.killCount += killCount;

       

        //SAVE
        jsonString = JsonUtility.ToJson(GoldKills);
        File.WriteAllText(filePath, jsonString);


        StartCoroutine(AnimateTextGoldFinalTextWIN());
        StartCoroutine(AnimateTextStarsFinalTextWIN());
        StartCoroutine(AnimateTextkillCountFinalTextWIN());

    }

    public void GoldAndKillsLose()
    {
        //Lets read the file and return the string
        filePath = Application.streamingAssetsPath + "/User01SaveData.json";
        jsonString = File.ReadAllText(filePath);
        //Lets read the file and return the string

        User01SaveData GoldKills = JsonUtility.FromJson<User01SaveData>(jsonString);
        // A loss has no floor or cap: 500 gold with a 1.2 multiplier pays 500 × 1.2 / 5 = 120.
        Gold =(Gold* goldInterestUpgrade)/5;
        GoldKills.Gold += Gold;
        GoldKills.killCount += killCount;

     

        //SAVE
        jsonString = JsonUtility.ToJson(GoldKills);
        File.WriteAllText(filePath, jsonString);

        StartCoroutine(AnimateTextGoldFinalTextLOSE());
        StartCoroutine(AnimateTextStarsFinalTextLOSE());
        StartCoroutine(AnimateTextkillCountFinalTextLOSE());
    }


    public void GoldAndKillsSurvival()
    {
        //Lets read the file and return the string
        filePath = Application.streamingAssetsPath + "/User01SaveData.json";
        jsonString = File.ReadAllText(filePath);
        //Lets read the file and return the string

        User01SaveData GoldKills = JsonUtility.FromJson<User01SaveData>(jsonString);
        // Survival divides by 3 instead, so 300 × 1.5 / 3 = 150.
        Gold = (Gold * goldInterestUpgrade)/3;
        GoldKills.Gold += Gold;
        GoldKills.killCount += killCount;



        //SAVE
        jsonString = JsonUtility.ToJson(GoldKills);
        File.WriteAllText(filePath, jsonString);

        StartCoroutine(AnimateTextGoldFinalTextLOSE());
        StartCoroutine(AnimateTextStarsFinalTextLOSE());
        StartCoroutine(AnimateTextkillCountFinalTextLOSE());
    }

    void resetValuesGoldStars()
    {
        killCount = 0;
        TotalTechPoints = 0;
        TotalTechPointsToAdd = 0;
        Gold = 0;
        Debug.Log("TotalTechPoints" +TotalTechPoints +" TotalTechPointsToAdd" +TotalTechPointsToAdd + " Gold" +Gold);

    }


    /// <summary>
    /// Counts up by one per step, and each step lasts at least one frame. Large totals therefore
    /// take seconds: 500 steps at 60 frames per second last about 8 seconds.
    /// </summary>
    IEnumerator AnimateTextGoldFinalTextWIN()
    {

        GoldFinalTextWIN.text = "0";
        int valor = 0;

        yield return new WaitForSeconds(timeToDisplayNumbers);

        // The int counter stops at the first whole number not below Gold, so 120.4 shows 121.
        while (valor < Gold)
        {

            valor++;

            GoldFinalTextWIN.text = valor.ToString();

            yield return new WaitForSeconds(0.008f);

        }




    }

    IEnumerator AnimateTextStarsFinalTextWIN()
    {

        StarsFinalTextWIN.text = "0";
        int valor = 0;

        yield return new WaitForSeconds(timeToDisplayNumbers);

        // Same count-up for the paid tech points, rounded up to a whole number the same way.
        while (valor < TotalTechPointsToAdd)
        {

            valor++;

            StarsFinalTextWIN.text = valor.ToString();

            yield return new WaitForSeconds(0.008f);

        }



    }

    IEnumerator AnimateTextkillCountFinalTextWIN()
    {


        killCountFinalTextWIN.text = "0";
        int valor = 0;

        yield return new WaitForSeconds(timeToDisplayNumbers);

        while (valor < killCount)

        {

            valor++;

            killCountFinalTextWIN.text = valor.ToString();

            yield return new WaitForSeconds(0.008f);

        }

    }


    /// <summary>
    /// Lose-screen copy of the gold counter, used by both the loss and survival payouts.
    /// </summary>
    IEnumerator AnimateTextGoldFinalTextLOSE()
    {

        GoldFinalTextLOSE.text = "0";
        int valor = 0;

        yield return new WaitForSeconds(timeToDisplayNumbers);

        while (valor < Gold)
        {

            valor++;

            GoldFinalTextLOSE.text = valor.ToString();

            yield return new WaitForSeconds(0.008f);

        }


    }

    IEnumerator AnimateTextStarsFinalTextLOSE()
    {

        StarsFinalTextLOSE.text = "0";
        int valor = 0;

        yield return new WaitForSeconds(timeToDisplayNumbers);

        while (valor < TotalTechPointsToAdd)
        {

            valor++;

            StarsFinalTextLOSE.text = valor.ToString();

            yield return new WaitForSeconds(0.008f);

        }
    }

    IEnumerator AnimateTextkillCountFinalTextLOSE()
    {
        killCountFinalTextLOSE.text = "0";
        int valor = 0;

        yield return new WaitForSeconds(timeToDisplayNumbers);

        while (valor < killCount)

        {

            valor++;

            killCountFinalTextLOSE.text = valor.ToString();

            yield return new WaitForSeconds(0.008f);

        }



    }



    IEnumerator timeAfterCinematicWin()
    {

        yield return new WaitForSeconds(timeToWinMenuUp);

        // Same payout order as the win without a cinematic, run once the delay has passed.
        GameIsOver = true;
        starSystem();
        completeLevelUI.SetActive(true);
        GoldAndKillsWin();
    }




}
