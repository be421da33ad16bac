/*
 * Checks the menu, level-select, save data, tech tree and mech upgrade screens. The tests build
 * the components, press their public methods by name through reflection, run time, and read the
 * active scene and the JSON saves. SetSave seeds a key in a save file before a component loads it,
 * and Save and Saved read the files back. The tech tree tests share Tree, which locks every
 * non-Buy button so only what the tree itself opens is interactable. The mech tests share Shop and
 * read stats from MechsUpgrades.mechsStats.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Scene
{
    /// <summary>
    /// Scene names put into the build list so the menu buttons can load them; the last name has two
    /// spaces.
    /// </summary>
    static readonly string[] menuScenes = { "Menu", "Stage", "LevelSelect", "Comic", "Kaiju Survival Alpha", "LevelSelect  botones" };

    /// <summary>
    /// Calls a public parameterless method by name, so InlineData rows can name buttons as strings.
    /// A missing name makes GetMethod return null, and the call then throws.
    /// </summary>
    static void Press(object target, string method) => target.GetType().GetMethod(method).Invoke(target, null);

    [Fact]
    public void MainMenuOpensPanelsWithTheirSoundsQuitsAndLoadsTheGame()
    {
        Host.SetBuildList(menuScenes);
        Persistent();
        MenuBottonNavigation menu = Build<MenuBottonNavigation>();
        Hide(menu.OdinUI, menu.TechUI);
        Host.Frame();
        // isFirstTime reads true after the first frame on a fresh save.
        Assert.True(menu.isFirstTime);

        // Each panel toggle plays its deploy sound: up on opening, down on closing.
        menu.UpgradeODINOn();
        Assert.True(menu.OdinUI.activeSelf);
        Assert.True(menu.deployMenuUP.isPlaying);
        menu.UpgradeODINOff();
        Assert.False(menu.OdinUI.activeSelf);
        Assert.True(menu.deployMenuDown.isPlaying);
        menu.UpgradeOn();
        Assert.True(menu.TechUI.activeSelf);
        menu.UpgradeOff();
        Assert.False(menu.TechUI.activeSelf);
        // quitApp is expected to request an application quit, which shows through
        // Host.QuitRequested.
        menu.quitApp();
        Assert.True(Host.QuitRequested);

        // PLAY loads Stage on the next frame. The menu object is destroyed along with its scene,
        // while the userData and ChequeoDeMejorasCompradas instances survive the load.
        menu.PLAY();
        Assert.True(menu.buttonClick.isPlaying);
        Host.Frame();
        Assert.Equal("Stage", SceneManager.GetActiveScene().name);
        Assert.True(menu == null);
        Assert.False(userData.Instance == null);
        Assert.False(ChequeoDeMejorasCompradas.Instance == null);
    }

    [Theory]
    [InlineData("NewGame", 0.5f, "Comic")]
    [InlineData("Selection", 0.5f, "LevelSelect")]
    [InlineData("Survival", 0f, "Kaiju Survival Alpha")]
    [InlineData("TemporalBotonesMenuLink", 0f, "LevelSelect  botones")]
    public void MenuButtonsLoadTheirScenesAfterTheirWait(string button, float wait, string scene)
    {
        Host.SetBuildList(menuScenes);
        Persistent();
        MenuBottonNavigation menu = Build<MenuBottonNavigation>();
        Host.Frame();
        // Running to 0.04 seconds short of the wait leaves the unnamed starting scene active; the
        // last 0.04 seconds bring in the target scene.
        Press(menu, button);
        Host.Run(wait - 0.04f);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Host.Run(0.04f);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Build order: index 0 is Menu, then the stages in button order, ending with the survival
    /// scene at 12.
    /// </summary>
    static readonly string[] stages =
    {
        "Menu", "STAGE 0.0 Tutorial", "STAGE 1.1 The Forest", "STAGE 1.2 The Beach", "STAGE 1.3 Pokio Limits",
        "STAGE 1.4 Pokio Households", "STAGE 1.5 Pokio Harbor", "STAGE 1.6 SkyWorld Plaza", "STAGE 1.7 The Bridge",
        "STAGE 1.8 Enter Hell", "STAGE 1.9 Hell on Earth", "STAGE 1.10 The Final Battle", "Kaiju Survival Alpha",
    };

    [Fact]
    public void LevelSelectLocksTheLevelsNotReachedAndEachStageLoadsAfterHalfASecond()
    {
        Host.SetBuildList(stages);
        // Button i loads stages[i + 1], since stages[0] is the menu.
        string[] buttons =
        {
            "tutorial", "STAGE1TheForest", "STAGE2TheBeach", "STAGE3PokioLimits", "STAGE4PokioHouseholds", "STAGE5PokioHarbo",
            "STAGE6SkyWorldPlaz", "STAGE7TheBridge", "STAGE8EnterHell", "STAGE9HellonEarth", "STAGE10TheFinalBattle", "Survival",
        };
        for (int i = 0; i < buttons.Length; i++)
        {
            // Each round uses a new selector and two fresh buttons. With no progress saved, the
            // first level is open and the second is locked.
            LevelSelector selector = Build<LevelSelector>(l => l.levelButtons = new[] { Plain("1").AddComponent<Button>(), Plain("2").AddComponent<Button>() });
            Host.Frame();
            Assert.True(selector.levelButtons[0].interactable);
            Assert.False(selector.levelButtons[1].interactable);
            Press(selector, buttons[i]);
            // 0.46 seconds is too early and 0.52 is late enough, so each load happens at about
            // half a second.
            Host.Run(0.46f);
            Assert.NotEqual(stages[i + 1], SceneManager.GetActiveScene().name);
            Host.Run(0.06f);
            Assert.Equal(stages[i + 1], SceneManager.GetActiveScene().name);
        }
        // Menu goes to build index 0 after the same wait.
        Build<LevelSelector>().Menu();
        Host.Run(0.52f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void GameOverRetriesTheActiveStageOrGoesToTheMenu()
    {
        Host.SetBuildList(stages);
        // STAGE 1.3 Pokio Limits is index 4 in stages, so Retry reloading the active scene lands
        // on 4 again and destroys the screen along with the old scene.
        SceneManager.LoadScene("STAGE 1.3 Pokio Limits");
        Host.Frame();
        GameOver screen = Build<GameOver>();
        screen.Retry();
        Host.Frame();
        Assert.True(screen == null);
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
        Build<GameOver>().Menu();
        Host.Frame();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PlayerDataLoadsTheSaveAndOdinsStatsAndSavesStarsKeepingTheOtherKeys()
    {
        // Seeds three keys before Persistent creates userData, which reads them when it is
        // created.
        SetSave("User01SaveData.json", "stars", 12.5f);
        SetSave("User01SaveData.json", "Gold", 300f);
        SetSave("User01SaveData.json", "killCount", 42);
        Persistent();
        userData data = userData.Instance;
        Assert.Equal(12.5f, userData.stars);
        Assert.Equal(300f, userData.Gold);
        // With no isFirstGame key seeded it reads true; ODIN's stats come back as damage 50, fire
        // rate 0 and ammo 15.
        Assert.True(data.isFirstGame);
        Assert.Equal(50f, data.OdinDamage);
        Assert.Equal(0f, data.OdinFireRate);
        Assert.Equal(15f, data.OdinAmmo);

        userData.stars = 2;
        userData.Gold = 7;
        // SaveToSTARS writes the current stars and gold and keeps the other keys, killCount 42 and
        // isFirstGame.
        data.SaveToSTARS();
        GameManager.User01SaveData save = Saved();
        Assert.Equal(2f, save.stars);
        Assert.Equal(7f, save.Gold);
        Assert.Equal(42, save.killCount);
        Assert.True(save.isFirstGame);
        // A second userData leaves the first one as Instance and does not reload the stars.
        Build<userData>();
        Assert.Same(data, userData.Instance);
        Assert.Equal(2f, userData.stars);
    }

    /// <summary>
    /// Stars are set before the tree is built. Every non-Buy button field is made non-interactable,
    /// so after a frame only the nodes the tree opens are interactable.
    /// </summary>
    TechTreeUnlocks Tree(float stars)
    {
        Persistent();
        userData.stars = stars;
        TechTreeUnlocks tree = Build<TechTreeUnlocks>();
        foreach (Button b in Fields<Button>(tree).Where(b => !b.name.EndsWith("Buy"))) b.interactable = false;
        Host.Frame();
        return tree;
    }

    /// <summary>
    /// Reads every public field whose type is exactly T.
    /// </summary>
    static T[] Fields<T>(object target) =>
        target.GetType().GetFields().Where(f => f.FieldType == typeof(T)).Select(f => (T)f.GetValue(target)).ToArray();

    [Fact]
    public void TechTreeBuysWithStarsOpensTheNextNodesAndSavesTheUnlocks()
    {
        // KAPPAunlocked is seeded to check that saving keeps keys the tree does not own.
        SetSave("TechUnlocks.json", "KAPPAunlocked", 1);
        TechTreeUnlocks tree = Tree(10);
        // The tesla coil costs 3 stars. Only the roots are open at the start, so TankMk1Button is
        // locked.
        Assert.Equal("$ 3", tree.teslaCoilmk1PriceText.text);
        Assert.Equal("$3", tree.wallMk3PriceText.text);
        Assert.True(tree.teslaCoilmk1Button.interactable);
        Assert.False(tree.TankMk1Button.interactable);
        Assert.False(tree.teslaCoilmk1Luz.GetComponent<Image>().enabled);

        // Buying takes 10 stars down to 7. The level becomes 1, the Buy button hides, the light
        // turns on, the button locks and its child TankMk1 opens.
        tree.UnlockTeslaCoilmk1();
        Assert.Equal(7f, userData.stars);
        Assert.Equal(1, tree.teslaCoilmk1);
        Assert.False(tree.teslaCoilmk1ButtonBuy.gameObject.activeSelf);
        Assert.True(tree.teslaCoilmk1Luz.GetComponent<Image>().enabled);
        Assert.True(tree.upgradeComplete.isPlaying);
        Assert.False(tree.teslaCoilmk1Button.interactable);
        Assert.True(tree.TankMk1Button.interactable);

        // Saving writes the unlocks JSON while keeping KAPPAunlocked, updates the
        // ChequeoDeMejorasCompradas instance and writes the spent stars to the player save.
        tree.SaveTechUpgrades();
        string saved = Save("TechUnlocks.json");
        Assert.Contains("\"teslaCoilmk1\":1", saved);
        Assert.Contains("\"KAPPAunlocked\":1", saved);
        Assert.Equal(1, ChequeoDeMejorasCompradas.Instance.teslaCoilmk1);
        Assert.Equal(7f, Saved().stars);

        // RESET sets the level back to 0, turns the light off and opens the node again.
        tree.RESET();
        Assert.Equal(0, tree.teslaCoilmk1);
        Assert.False(tree.teslaCoilmk1Luz.GetComponent<Image>().enabled);
        Assert.True(tree.teslaCoilmk1Button.interactable);
    }

    [Fact]
    public void TooFewStarsOnlyPlaysTheNoMoneySound()
    {
        // Two stars are not enough for SHIELD mk1, so only the no-money sound plays. The stars and
        // the level stay as they were, the Buy button stays shown and its child stays locked.
        TechTreeUnlocks tree = Tree(2);
        tree.UnlockSHIELDmk1();
        Assert.True(tree.notMonetSound.isPlaying);
        Assert.Equal(2f, userData.stars);
        Assert.Equal(0, tree.ShieldRegenmk1);
        Assert.True(tree.ShieldRegenmk1ButtonBuy.gameObject.activeSelf);
        Assert.False(tree.Goldmk1Button.interactable);
    }

    [Theory]
    [InlineData("UnlockSHIELDmk1", "Goldmk1Button LABmk1Button")]
    [InlineData("UnlockSHIELDmk1 UnlockGOLDmk1", "LABmk1Button")]
    [InlineData("UnlockSHIELDmk1 UnlockGOLDmk1 UnlockLABmk1", "ONUBountymk1Button")]
    [InlineData("UnlockONUmk1", "Misiles1Button")]
    [InlineData("UnlockMisilesmk1", "Goldmk2Button LABmk2Button")]
    [InlineData("UnlockGOLDmk2", "ONUBountymk2Button")]
    [InlineData("UnlockLABmk2", "Misiles2Button")]
    [InlineData("UnlockONUmk2", "AbilitesRechargeTimeMk2Button")]
    [InlineData("UnlockMisilesmk2", "AbilitesRechargeTimeMk2Button")]
    [InlineData("UnlockMisilesmk2 UnlockAbilitesRechargeTime", "")]
    [InlineData("UnlockTeslaCoilmk1", "TankMk1Button AAButton GrinderButton")]
    [InlineData("UnlockTanksMk1", "DronesMk1Button")]
    [InlineData("UnlockDronesMk1", "TankMk2Button")]
    [InlineData("UnlockTanksMk2", "DronesMk2Button")]
    [InlineData("UnlockDronesMk2", "")]
    [InlineData("UnlockGrindermk1", "Grindermk3Button")]
    [InlineData("UnlockAAmk1", "AAmk3Button wallmk3Button")]
    [InlineData("UnlockWallmk3", "teslaCoilmk3Button FrozenMk1Button")]
    [InlineData("UnlockTeslaCoilmk3", "TankArmorMk1Button")]
    [InlineData("UnlockFrozenRayMk1", "ShieldRegenmk2Button")]
    [InlineData("UnlockSHIELDmk2", "DronesBatteryMk1Button")]
    [InlineData("UnlockDronesBatteryMk1", "FrozenTimeMk1Button")]
    [InlineData("UnlockFrozenRayTimeMk1", "FrozenMk2Button")]
    public void EachBoughtNodeOpensItsChildren(string bought, string opened)
    {
        // 100 stars cover every row. The two roots stay open while unbought, so they are added to
        // the expected names. An empty opened list means the purchase opens nothing new.
        TechTreeUnlocks tree = Tree(100);
        foreach (string unlock in bought.Split(' ')) Press(tree, unlock);
        var expected = opened.Split(' ', System.StringSplitOptions.RemoveEmptyEntries).ToList();
        if (tree.ShieldRegenmk1 == 0) expected.Add("ShieldRegenmk1Button");
        if (tree.teslaCoilmk1 == 0) expected.Add("teslaCoilmk1Button");
        // Lists the names of the Button fields, Buy buttons left out, that are interactable; the
        // comparison ignores order.
        string[] open = typeof(TechTreeUnlocks).GetFields()
            .Where(f => f.FieldType == typeof(Button) && !f.Name.EndsWith("Buy") && ((Button)f.GetValue(tree)).interactable)
            .Select(f => f.Name).ToArray();
        Assert.Equal(expected.OrderBy(n => n), open.OrderBy(n => n));
    }

    [Fact]
    public void TechStatusLoadsOnceForTheWholeGameUnderItsOwnNames()
    {
        Host.SetBuildList(menuScenes);
        // The save keys differ from the field names: FrozenRaymk1 fills FrozenMk1, Tanksmk1 fills
        // TanksMk1, AbilitesRechargeTimeMk2 fills AbilityRechargeMk1 and teslaCoilmk3 fills
        // TeslaCoilmk3.
        foreach (string key in new[] { "FrozenRaymk1", "Tanksmk1", "AbilitesRechargeTimeMk2", "teslaCoilmk3" }) SetSave("TechUnlocks.json", key, 1);
        // Loading happens as the component is added, before any frame.
        ChequeoDeMejorasCompradas status = new GameObject("Tech").AddComponent<ChequeoDeMejorasCompradas>();
        Assert.Equal(1, status.FrozenMk1);
        Assert.Equal(1, status.TanksMk1);
        Assert.Equal(1, status.AbilityRechargeMk1);
        Assert.Equal(1, status.TeslaCoilmk3);
        Assert.Equal(0, status.FrozenMk2);
        // A second copy does not replace the instance: after a scene load it is destroyed, while
        // the first survives as Instance.
        ChequeoDeMejorasCompradas copy = new GameObject("Tech").AddComponent<ChequeoDeMejorasCompradas>();
        SceneManager.LoadScene(1);
        Host.Frame();
        Assert.True(copy == null);
        Assert.Same(status, ChequeoDeMejorasCompradas.Instance);
        Assert.False(status == null);
    }

    [Fact]
    public void BuildMenuShowsOnlyTheBoughtBuildingsAndTheWall()
    {
        // teslaCoilmk1 at 1 shows its building, while Grindermk1 at 2 stays hidden. The wall shows
        // with no key; AA has no key and stays hidden.
        SetSave("TechUnlocks.json", "teslaCoilmk1", 1);
        SetSave("TechUnlocks.json", "Grindermk1", 2);
        ChequeoDeConstruccionesCompradas menu = Build<ChequeoDeConstruccionesCompradas>();
        Assert.True(menu.teslacoil.gameObject.activeSelf);
        Assert.True(menu.wall.gameObject.activeSelf);
        Assert.False(menu.AA.gameObject.activeSelf);
        Assert.False(menu.Grinder.gameObject.activeSelf);
    }

    /// <summary>
    /// Gold is seeded before Persistent so the shop reads it through userData.
    /// </summary>
    MechsUpgrades Shop(float gold)
    {
        SetSave("User01SaveData.json", "Gold", gold);
        Persistent();
        MechsUpgrades shop = Build<MechsUpgrades>();
        Host.Frame();
        return shop;
    }

    /// <summary>
    /// Finds a mech by its Nombre; Single throws if the name is missing or repeated.
    /// </summary>
    static MechStats Mech(string name) => MechsUpgrades.mechsStats.ListaMechsStats.Single(m => m.Nombre == name);

    [Fact]
    public void MechShopSpendsGoldOnUpgradesShowsTheLevelBoxesSavesAndRefunds()
    {
        // Trace for KAPPA: one range upgrade for 100 and two damage upgrades for 50 each take gold
        // from 500 to 300, and range goes from 100 to 125.
        MechsUpgrades shop = Shop(500);
        GameObject[] Row() => new[] { Plain("box1"), Plain("box2"), Plain("box3") };
        SetActiveItems boxes = Build<SetActiveItems>(s =>
        {
            s.AmmoLevels = Row(); s.DamageLevels = Row(); s.ReloadLevels = Row(); s.FireRateLevels = Row(); s.RangeLevels = Row();
        });
        // Lower-case "kappa" is accepted and selects the KAPPA entry.
        shop.SetSelectedMech("kappa");
        shop.UpgradeRangeMech();
        shop.UpgradeDamageMech();
        shop.UpgradeDamageMech();
        Assert.Equal(300f, userData.Gold);
        Assert.Equal(125f, Mech("KAPPA").Range);
        Assert.True(shop.buyUpgrade.isPlaying);
        // The boxes light up to each stat's level: range 1, damage 2, ammo 0.
        shop.UpdateMaxLevelsForBoxes();
        Assert.Equal(new[] { true, false, false }, boxes.RangeLevels.Select(b => b.activeSelf));
        Assert.Equal(new[] { true, true, false }, boxes.DamageLevels.Select(b => b.activeSelf));
        Assert.Equal(new[] { false, false, false }, boxes.AmmoLevels.Select(b => b.activeSelf));

        // After two upgrades, the saved KAPPA damage is 52 with level 2; gold is saved too.
        shop.SaveUpgrades();
        var saved = JsonUtility.FromJson<ListMechStats>(Save("MechsStats.json")).ListaMechsStats.Single(m => m.Nombre == "KAPPA");
        Assert.Equal(2, saved.DamageLevel);
        Assert.Equal(52f, saved.Damage);
        Assert.Equal(300f, Saved().Gold);

        // Reset refunds the 200 spent and restores range 100 in memory. The saved file's entry at
        // index 1 still holds DamageLevel 2, so reset alone does not write the stats file.
        shop.ResetMechUpgrades();
        Assert.Equal(500f, userData.Gold);
        Assert.Equal(100f, Mech("KAPPA").Range);
        Assert.Equal(2, JsonUtility.FromJson<ListMechStats>(Save("MechsStats.json")).ListaMechsStats[1].DamageLevel);

        // Listar writes to Console.Error, which is redirected to a StringWriter and restored
        // before asserting.
        var log = new StringWriter();
        TextWriter stderr = System.Console.Error;
        System.Console.SetError(log);
        MechsUpgrades.mechsStats.Listar();
        System.Console.SetError(stderr);
        Assert.Contains("KAPPA 100 1 15 3 50 0 0 0 0 0", log.ToString());
    }

    [Theory]
    [InlineData("KAPPA", "UpgradeFireRateMech", "FireRate", 1f, 100f)]
    [InlineData("ABRAXAS", "UpgradeFireRateMech", "ReloadTime", -0.3f, 100f)]
    [InlineData("ODIN", "UpgradeFireRateMech", "FireRate", 0f, 0f)]
    [InlineData("KAPPA", "UpgradeReloadTimeMech", "ReloadTime", -0.3f, 100f)]
    [InlineData("ABRAXAS", "UpgradeReloadTimeMech", "ReloadTime", -0.25f, 100f)]
    [InlineData("ODIN", "UpgradeReloadTimeMech", "ReloadTime", 0f, 100f)]
    [InlineData("KAPPA", "UpgradeAmmoMech", "MaxAmmo", 15f, 100f)]
    [InlineData("ABRAXAS", "UpgradeAmmoMech", "MaxAmmo", 1f, 100f)]
    [InlineData("ODIN", "UpgradeAmmoMech", "MaxAmmo", 0f, 0f)]
    [InlineData("ODIN", "UpgradeDamageMech", "Damage", 1f, 50f)]
    [InlineData("ODIN", "UpgradeRangeMech", "Range", 25f, 100f)]
    public void EachMechUpgradeFollowsItsMechsRule(string mech, string upgrade, string stat, float change, float cost)
    {
        // Rows: KAPPA's fire rate upgrade adds 1 for 100, while ABRAXAS's lowers ReloadTime by 0.3
        // instead. ODIN's fire rate and ammo upgrades change nothing and cost nothing. ODIN's
        // reload upgrade changes nothing but still costs 100. Its damage upgrade costs 50, and its
        // range upgrade adds 25 for 100.
        MechsUpgrades shop = Shop(1000);
        shop.SetSelectedMech(mech);
        FieldInfo field = typeof(MechStats).GetField(stat);
        float before = (float)field.GetValue(Mech(mech));
        Press(shop, upgrade);
        Assert.Equal(before + change, (float)field.GetValue(Mech(mech)), 4);
        Assert.Equal(1000f - cost, userData.Gold);
    }

    [Fact]
    public void UpgradesStopAtLevelThreeAndNeedTheGold()
    {
        MechsUpgrades shop = Shop(1000);
        shop.SetSelectedMech("ODIN");
        // Of four range upgrades for ODIN, three apply: range goes from 100 to 175 for 300 gold.
        // The fourth, at level 3, plays the no-money sound without charging.
        for (int i = 0; i < 4; i++) shop.UpgradeRangeMech();
        Assert.Equal(175f, Mech("ODIN").Range);
        Assert.Equal(3, Mech("ODIN").RangeLevel);
        Assert.Equal(700f, userData.Gold);
        Assert.True(shop.notMonetSound.isPlaying);

        shop.notMonetSound.Stop();
        // 40 gold is below the 50 damage cost, so damage stays 50 and gold stays 40.
        userData.Gold = 40;
        shop.UpgradeDamageMech();
        Assert.True(shop.notMonetSound.isPlaying);
        Assert.Equal(50f, Mech("ODIN").Damage);
        Assert.Equal(40f, userData.Gold);
    }

    [Fact]
    public void UpgradeButtonsShowTheirTextsConfirmAndIconOnSelectAndPointer()
    {
        // The two icon colors differ so the on and off states can be told apart.
        SeleccionDeBotonUpgrade tech = Build<SeleccionDeBotonUpgrade>(s => { s.onIcon = Color.red; s.offIcon = Color.blue; });
        Hide(tech.descripcionTech.gameObject, tech.confirmarUpgrade.gameObject);
        tech.confirmarUpgrade.interactable = false;
        Host.Frame();
        Assert.Equal(Color.blue, tech.icon.color);
        // Pointer enter lights the icon, shows the description and enables the confirm button
        // without showing it. Select then shows it, and pointer exit hides both and restores the
        // off color.
        tech.OnPointerEnter(new PointerEventData());
        Assert.Equal(Color.red, tech.icon.color);
        Assert.True(tech.descripcionTech.gameObject.activeSelf);
        Assert.True(tech.confirmarUpgrade.interactable);
        Assert.False(tech.confirmarUpgrade.gameObject.activeSelf);
        tech.OnSelect(new BaseEventData());
        Assert.True(tech.confirmarUpgrade.gameObject.activeSelf);
        tech.OnPointerExit(new PointerEventData());
        Assert.False(tech.confirmarUpgrade.gameObject.activeSelf);
        Assert.False(tech.descripcionTech.gameObject.activeSelf);
        Assert.Equal(Color.blue, tech.icon.color);

        SeleccionDeBotonUpgraOdin odin = Build<SeleccionDeBotonUpgraOdin>();
        Hide(odin.descripcionTitle.gameObject, odin.descripcionTech.gameObject, odin.confirmarUpgrade.gameObject);
        // On select, the ODIN button hides the two other upgrades and shows its title and
        // description. Deselect hides those and shows the confirm button, while the other upgrade
        // stays hidden.
        odin.OnSelect(new BaseEventData());
        Assert.False(odin.OtroUpgrade.gameObject.activeSelf);
        Assert.False(odin.OtroUpgrade2.gameObject.activeSelf);
        Assert.True(odin.descripcionTitle.gameObject.activeSelf && odin.descripcionTech.gameObject.activeSelf);
        odin.OnDeselect(new BaseEventData());
        Assert.False(odin.descripcionTitle.gameObject.activeSelf || odin.descripcionTech.gameObject.activeSelf);
        Assert.True(odin.confirmarUpgrade.gameObject.activeSelf);
        Assert.False(odin.OtroUpgrade.gameObject.activeSelf);
    }
}
