/*
 * Drives battle scenes built on top of Scene: each test builds the components it needs with Build,
 * moves time forward with Host.Frame and Host.Run, and checks statics such as PlayerStats.Money,
 * Base.BaseHP and the GameManager save read back by Saved. Economy and NewNode set up turret
 * building on clicked nodes. Ending sets up a base and a GameManager whose result panels start
 * hidden, for the win, loss and star tests. Static game state is set before the call under test
 * and read after it, so the order of setup, frames and calls matters.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleTests : Scene
{
    /// <summary>
    /// Set by Economy; tests use it to choose the turret and to drive the node menu.
    /// </summary>
    Shop shop;
    NodeUI nodeUI;

    /// <summary>
    /// Builds an economy with the given starting money and a shop whose damage turret costs 100 to
    /// build, 60 for the first upgrade and 80 for the second. NodeUI is built first so BuildManager
    /// can be handed it.
    /// </summary>
    void Economy(float money)
    {
        MainCamera();
        Build<PlayerStats>(p => p.StartMoney = money);
        nodeUI = Build<NodeUI>();
        Build<BuildManager>(b => b.nodeUI = nodeUI);
        shop = Build<Shop>(s => s.DamageTurret = new TurretBlueprint
        {
            prefab = Host.Prefab("Wall"), cost = 100,
            upgradedPrefab = Host.Prefab("Wall mk2"), upgradeCost = 60,
            upgradedPrefab2 = Host.Prefab("Wall mk3"), upgradeCost2 = 80,
        });
    }

    /// <summary>
    /// The node gets two BoxCollider2D on one object, a trigger and a solid one. It sits at (x, y),
    /// so ClickAt on the same point hits it.
    /// </summary>
    static Node NewNode(float x, float y)
    {
        var go = new GameObject("Node");
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<SpriteRenderer>();
        BoxCollider2D trigger = Collider(go, true), solid = Collider(go, false);
        return Build<Node>(n => { n.TriggerCollider = trigger; n.Collider = solid; }, go);
    }

    /// <summary>
    /// The extra frame lets the click be handled before the caller asserts.
    /// </summary>
    static void ClickAt(float x, float y)
    {
        Host.Click(x, y);
        Host.Frame();
    }

    [Fact]
    public void ClickedNodeBuildsTheChosenTurretWhenMoneyAllows()
    {
        // With 150 money, one 100 build leaves 50, which is too little for a second build.
        Economy(150);
        Node node = NewNode(3, 2), other = NewNode(6, 2);
        Host.Frame();
        // Clicking before a turret is chosen builds nothing.
        ClickAt(6, 2);
        Assert.Null(other.turret);

        shop.SelectDamageTurret();
        ClickAt(3, 2);
        Assert.Equal(50, PlayerStats.Money);
        Assert.Equal("Wall(Clone)", node.turret.name);
        Assert.Equal(new Vector3(3, 2, 0), node.turret.transform.position);

        // The second build, on the other node, is refused at 50 money: the no-money sound plays
        // and money stays unchanged.
        shop.SelectDamageTurret();
        ClickAt(6, 2);
        Assert.Equal(50, PlayerStats.Money);
        Assert.Null(other.turret);
        Assert.True(other.notMonetSound.isPlaying);
    }

    [Fact]
    public void BuiltNodeOpensNodeUiToUpgradeTwiceAndSell()
    {
        // Money trace: 500, minus the 100 build is 400, minus 60 and 80 for the upgrades is 260,
        // plus the 50 sale is 310, minus 100 for the rebuild is 210.
        Economy(500);
        Node node = NewNode(0, 0);
        Host.Frame();
        shop.SelectDamageTurret();
        ClickAt(0, 0);
        Host.Run(1.1f);

        // Clicking a node that already has a turret opens the node menu, showing the next upgrade
        // price and the sale value, instead of building.
        ClickAt(0, 0);
        Assert.True(nodeUI.ui.activeSelf);
        Assert.Equal("$60", nodeUI.upgradeCost.text);
        Assert.Equal("$50", nodeUI.sellAmount.text);
        nodeUI.Upgrade();
        // Upgrade closes the menu; the new prefab appears after a frame.
        Assert.False(nodeUI.ui.activeSelf);
        Host.Frame();
        Assert.Equal("Wall mk2(Clone)", node.turret.name);

        ClickAt(0, 0);
        Assert.Equal("$80", nodeUI.upgradeCost.text);
        nodeUI.Upgrade();
        Host.Frame();
        Assert.Equal("Wall mk3(Clone)", node.turret.name);
        Assert.Equal(260, PlayerStats.Money);

        ClickAt(0, 0);
        // After the second upgrade the menu shows MAX OUT and disables upgrading. Selling enables
        // the button again and destroys the turret, which Unity's == null check detects.
        Assert.Equal("MAX OUT", nodeUI.upgradeCost.text);
        Assert.False(nodeUI.upgradeButton.interactable);
        GameObject sold = node.turret;
        nodeUI.Sell();
        Host.Frame();
        Assert.Equal(310, PlayerStats.Money);
        Assert.True(sold == null);
        Assert.True(nodeUI.upgradeButton.interactable);

        // The sold node is free again and takes a fresh base turret.
        shop.SelectDamageTurret();
        ClickAt(0, 0);
        Assert.Equal("Wall(Clone)", node.turret.name);
        Assert.Equal(210, PlayerStats.Money);
    }

    [Fact]
    public void EnemyAtTheBaseLowersItsHpAndTheGameEndsOnce()
    {
        // The base starts at 10 HP, reaches 5 after one second and drops to zero or below within
        // four more, which ends the game once.
        Audio();
        var home = new GameObject("Base") { tag = "Base" };
        Collider(home, false, 2f);
        Build<Base>(b => b.startHealth = 10, home);
        GameManager gm = Build<GameManager>();
        Hide(gm.gameOverUI);
        Object.Instantiate(EnemyPrefab("Grunt"), new Vector3(3, 0, 0), Quaternion.identity);
        Host.Frame();
        Assert.Equal(10f, Base.BaseHP);
        // These are set after the first frame so the end-of-game save reads them. A loss keeps a
        // fifth of 100 gold, which is 20, and 4 kills give 2 star points, half the kills, with no
        // HP tier added.
        GameManager.Gold = 100;
        GameManager.killCount = 4;

        Host.Run(1f);
        Assert.Equal(5f, Base.BaseHP);
        Assert.False(gm.gameOverUI.activeSelf);
        Host.Run(4f);
        Assert.True(Base.BaseHP <= 0);
        Assert.True(GameManager.GameIsOver);
        Assert.True(gm.gameOverUI.activeSelf);
        GameManager.User01SaveData save = Saved();
        Assert.Equal(20f, save.Gold);
        Assert.Equal(4, save.killCount);
        Assert.Equal(2f, save.stars);
        Assert.Equal(2f, save.starsBank);
    }

    /// <summary>
    /// Persistent receives the tech unlocks the test needs. Every result panel starts hidden, so an
    /// activeSelf check shows what the game turned on.
    /// </summary>
    GameManager Ending(bool survival = false, params string[] tech)
    {
        Persistent(tech);
        Build<Base>();
        GameManager gm = Build<GameManager>(g => g.isSurvivialStage = survival);
        Hide(gm.Star1, gm.Star2, gm.Star3, gm.gameOverUI, gm.completeLevelUI, gm.CinematicEndingWinGO);
        return gm;
    }

    [Fact]
    public void WinSavesGoldStarsAndKillsAndCountsThemUp()
    {
        // A win with 480 HP and 10 kills gives 250 for the top HP tier plus 5 for half the kills,
        // 255 in total. Gold of 120 lies inside the 100 to 500 win range, so it is kept as is.
        GameManager gm = Ending();
        Base.BaseHP = 480;
        Host.Frame();
        GameManager.Gold = 120;
        GameManager.killCount = 10;

        gm.WinLevel();
        Assert.True(gm.completeLevelUI.activeSelf);
        Assert.True(gm.Star3.activeSelf);
        GameManager.User01SaveData save = Saved();
        Assert.Equal(255f, save.stars);
        Assert.Equal(120f, save.Gold);
        Assert.Equal(10, save.killCount);
        // The seven seconds let the final texts count up to the saved values.
        Host.Run(7f);
        Assert.Equal("120", gm.GoldFinalTextWIN.text);
        Assert.Equal("255", gm.StarsFinalTextWIN.text);
        Assert.Equal("10", gm.killCountFinalTextWIN.text);

        // The menu scene wakes its own copy of the player's data; the tech tree spends the stars won.
        Host.SetBuildList("Menu");
        // Back in the menu, buying the tesla coil costs 3 stars, so 255 becomes 252, while the
        // saved gold stays 120.
        Build<GameOver>().Menu();
        Host.Frame();
        Build<userData>();
        TechTreeUnlocks tree = Build<TechTreeUnlocks>();
        Host.Frame();
        tree.UnlockTeslaCoilmk1();
        tree.SaveTechUpgrades();
        Assert.Equal(252f, Saved().stars);
        Assert.Equal(120f, Saved().Gold);
    }

    [Theory]
    [InlineData("loss", false, 300f, 60f)]
    [InlineData("loss", true, 300f, 100f)]
    [InlineData("win", false, 50f, 100f)]
    [InlineData("win", false, 300f, 300f)]
    [InlineData("win", false, 800f, 500f)]
    [InlineData("loss", false, 300f, 90f, "Goldmk1", "Goldmk2")]
    [InlineData("win", false, 300f, 360f, "Goldmk1")]
    [InlineData("win", false, 400f, 500f, "Goldmk1", "Goldmk2")]
    public void GoldKeptIsAFifthOnALossAThirdInSurvivalAnd100To500OnAWinTimesTheGoldTech(
        string ending, bool survival, float gold, float kept, params string[] tech)
    {
        // Rows: a loss keeps a fifth, 300 to 60; a survival loss keeps a third, 300 to 100; a win
        // clamps gold to 100..500. Goldmk1 with Goldmk2 raises a 60 loss to 90, and Goldmk1 raises
        // a 300 win to 360.
        GameManager gm = Ending(survival, tech);
        Base.BaseHP = 100;
        Host.Frame();
        GameManager.Gold = gold;
        if (ending == "win") gm.WinLevel();
        else gm.EndGame();
        Assert.Equal(kept, Saved().Gold, 3);
        Assert.True((ending == "win" ? gm.completeLevelUI : gm.gameOverUI).activeSelf);
    }

    [Theory]
    [InlineData(500f, 0, 3, 250f)]
    [InlineData(475f, 0, 3, 250f)]
    [InlineData(460f, 0, 2, 150f)]
    [InlineData(251f, 0, 2, 150f)]
    [InlineData(250.5f, 0, 1, 100f)]
    [InlineData(1f, 0, 1, 100f)]
    [InlineData(0f, 6, 0, 3f)]
    [InlineData(500f, 1500, 3, 750f)]
    [InlineData(500f, 0, 3, 600f, "LABmk1", "LABmk2")]
    [InlineData(500f, 0, 3, 375f, "LABmk1")]
    public void StarsFollowTheBaseHpTiersPlusHalfTheKillsTimesTheLabTechCappedAt750(
        float hp, int kills, int starsShown, float points, params string[] tech)
    {
        // HP tiers in the rows: 475 and up shows three stars for 250, 251 to 460 two stars for
        // 150, 1 to 250.5 one star for 100, and 0 none. 6 kills add 3 points. 1500 kills would add
        // 750 to 250 but the total stops at 750. LABmk1 turns 250 into 375.
        GameManager gm = Ending(false, tech);
        Host.Frame();
        Base.BaseHP = hp;
        GameManager.killCount = kills;
        gm.starSystem();
        Assert.Equal(starsShown, new[] { gm.Star1, gm.Star2, gm.Star3 }.Count(s => s.activeSelf));
        Assert.Equal(points, Saved().stars, 3);
    }

    [Fact]
    public void HouseholdLossGivesOneStarWhateverTheHp()
    {
        // The household ending gives one star and 100 points, though 480 HP would reach the top
        // tier in a normal ending.
        GameManager gm = Ending();
        Host.Frame();
        Base.BaseHP = 480;
        gm.EndGameHouseHold();
        Assert.True(gm.Star1.activeSelf);
        Assert.False(gm.Star2.activeSelf);
        Assert.Equal(100f, Saved().stars);
    }

    [Fact]
    public void CinematicWinPaysOnlyWhenItsMenuComesUp()
    {
        GameManager gm = Ending();
        Host.Frame();
        Base.BaseHP = 480;
        // With a cinematic ending, WinLevel first shows the cinematic object. The game is not over
        // and nothing is paid until timeToWinMenuUp, 2 seconds here, has passed.
        gm.CinematicEndingWIN = true;
        gm.timeToWinMenuUp = 2f;
        gm.WinLevel();
        Assert.True(gm.CinematicEndingWinGO.activeSelf);
        Host.Run(1.5f);
        Assert.False(GameManager.GameIsOver);
        Assert.False(gm.completeLevelUI.activeSelf);
        Host.Run(1f);
        Assert.True(gm.completeLevelUI.activeSelf);
        Assert.Equal(250f, Saved().stars);
    }

    [Fact]
    public void InsertKeyLosesAndHomeKeyWins()
    {
        GameManager gm = Ending();
        Base.BaseHP = 480;
        Host.Frame();
        // Insert ends the game as a loss and Home wins the level; each key press needs a frame to
        // be read.
        Host.PressKey(KeyCode.Insert);
        Host.Frame();
        Assert.True(gm.gameOverUI.activeSelf);
        Assert.False(gm.completeLevelUI.activeSelf);
        Host.PressKey(KeyCode.Home);
        Host.Frame();
        Assert.True(gm.completeLevelUI.activeSelf);
    }
}
