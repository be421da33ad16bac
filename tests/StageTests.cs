/*
 * Drives game components through simulated frames, clicks and elapsed time, then asserts on the
 * state they leave behind. Each test builds its own objects with helpers from Scene and advances
 * the Host by single frames or timed runs. Many assertions come in pairs just before and just
 * after a timing threshold, so one check proves an event had not yet happened and the next proves
 * it then did. Destroyed objects are checked with == null because Unity's overloaded equality
 * reports a destroyed object as null while the C# reference stays set.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageTests : Scene
{
    /// <summary>
    /// Every click is followed by one frame, so the click has been handled before the caller
    /// asserts on its effects.
    /// </summary>
    static void ClickAt(float x, float y)
    {
        Host.Click(x, y);
        Host.Frame();
    }

    /// <summary>
    /// Places a named object at (x, y) on the z = 0 plane with a box collider and returns that
    /// collider, so a test can check whether the spot currently accepts clicks.
    /// </summary>
    static GameObject Clickable(string name, float x, float y, out BoxCollider2D collider)
    {
        GameObject go = Plain(name);
        go.transform.position = new Vector3(x, y, 0);
        collider = Collider(go, false);
        return go;
    }

    /// <summary>
    /// The trap area at the origin toggles two choices at (3,0) and (3,3), allows at most four
    /// placed traps, and a placed trap's Sell child removes it again.
    /// </summary>
    [Fact]
    public void TrapAreaOffersTwoTrapsPlacesThemUntilFourAndATrapSells()
    {
        MainCamera();
        GameObject area = Clickable("Area", 0, 0, out BoxCollider2D areaCollider);
        GameObject one = Clickable("One", 3, 0, out BoxCollider2D oneCollider);
        GameObject two = Clickable("Two", 3, 3, out BoxCollider2D twoCollider);
        // The Spikes trap carries its own Sell child one unit below it, so a trap placed at (0,6)
        // has its sell button at (0,5).
        GameObject trap = Host.Prefab("Spikes");
        Collider(trap, false);
        GameObject sell = Host.Prefab("Sell");
        sell.transform.parent = trap.transform;
        sell.transform.position = new Vector3(0, -1, 0);
        sell.AddComponent<SpriteRenderer>();
        BoxCollider2D sellCollider = Collider(sell, false);
        sell.AddComponent<sellTrap>().trapChoosen = trap;
        popUpTrap popup = trap.AddComponent<popUpTrap>();
        popup.sellButton = sell;
        popup.sellButtonCollider = sellCollider;
        Build<TrapArea>(t => { t.popUpOne = one; t.popUpTwo = two; t.popupOneCollider = oneCollider; t.popupTwoCollider = twoCollider; t.areaTrapCollider = areaCollider; }, area);
        // The spawnTrap sits on the first choice, so a click at (3,0) places a trap.
        spawnTrap choice = Build<spawnTrap>(s =>
        {
            s.trapSelect = trap; s.popUpOne = one; s.popUpTwo = two; s.areaSelect = area;
            s.popupOneCollider = oneCollider; s.popupTwoCollider = twoCollider;
        }, one);
        // Placed traps land at (0,6), away from the area and both choices, so later clicks there
        // hit only the trap.
        choice.spawnlocation.position = new Vector3(0, 6, 0);
        // Before any click the choices start hidden: clear colour and disabled collider.
        Host.Frame();
        Assert.Equal(Color.clear, one.GetComponent<Renderer>().material.color);
        Assert.False(oneCollider.enabled);

        // The first click on the area shows the choices and the second hides them again.
        ClickAt(0, 0);
        Assert.Equal(Color.white, two.GetComponent<Renderer>().material.color);
        Assert.True(twoCollider.enabled);
        ClickAt(0, 0);
        Assert.Equal(Color.clear, two.GetComponent<Renderer>().material.color);
        // After a placement the area still counts its choices as shown, so its next click only
        // hides them: eight rounds place four traps.
        for (int i = 0; i < 8; i++)
        {
            ClickAt(0, 0);
            ClickAt(3, 0);
        }
        // The area stops at four children and disables its own collider, so the extra click below
        // leaves the choices hidden.
        Assert.Equal(4, area.transform.childCount);
        Assert.False(areaCollider.enabled);
        ClickAt(0, 0);
        Assert.False(oneCollider.enabled);

        // trapChoosen holds the instance placed last, parented under the area at the spawn
        // position.
        GameObject placed = choice.trapChoosen;
        Assert.Same(area.transform, placed.transform.parent);
        Assert.Equal(new Vector3(0, 6, 0), placed.transform.position);
        // Clicks on the trap toggle its sell button's collider. After a third click shows it
        // again, the click at (0,5) hits the button.
        ClickAt(0, 6);
        Assert.True(placed.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled);
        ClickAt(0, 6);
        Assert.False(placed.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled);
        ClickAt(0, 6);
        ClickAt(0, 5);
        Assert.True(placed == null);
        // Selling frees a slot: within 0.04 s the area is back to three children and its collider
        // is enabled again.
        Host.Run(0.04f);
        Assert.Equal(3, area.transform.childCount);
        Assert.True(areaCollider.enabled);
    }

    /// <summary>
    /// The tutorial counts objects tagged DamageableObject, opens deploy at four, then waits for an
    /// upgraded wall.
    /// </summary>
    [Fact]
    public void BuildTutorialCountsFourWallsThenWaitsForTheUpgradedWall()
    {
        int closed = 0;
        CounterBuildTutorial tutorial = Build<CounterBuildTutorial>();
        Hide(tutorial.deploy, tutorial.final);
        // closed counts invocations of closeDeploy's onClick. The test expects the tutorial to
        // invoke it once at four walls and once more for the upgraded wall.
        tutorial.closeDeploy.onClick.AddListener(() => closed++);
        GameObject Wall() => new GameObject("Wall") { tag = "DamageableObject" };
        Wall(); Wall(); Wall();
        Host.Frame();
        // The counter text is matched exactly, including the space before the slash.
        Assert.Equal("3 /4 WALLS", tutorial.wallsCounter.text);
        Assert.False(tutorial.deploy.activeSelf);
        Wall();
        Host.Frame();
        Assert.True(tutorial.wallsOnGround);
        Assert.True(tutorial.deploy.activeSelf);
        Assert.Equal(1, closed);
        // One frame after deploy opens, triggerBullseye is destroyed but final stays hidden until
        // a "Wall upgraded" instance exists.
        Host.Frame();
        Assert.True(tutorial.triggerBullseye == null);
        Assert.False(tutorial.final.activeSelf);
        Object.Instantiate(Host.Prefab("Wall upgraded"));
        Host.Frame();
        Assert.True(tutorial.final.activeSelf);
        Assert.Equal(2, closed);
    }

    [Fact]
    public void EnemyTutorialShowsItsPopupTwoSecondsAfterAllSixAreGone()
    {
        Persistent();
        Audio();
        Build<PlayerStats>();
        GameObject grunt = EnemyPrefab("Grunt");
        // Six grunts are spaced three units apart on x, and each is killed with exactly its start
        // health.
        EnemyAI[] enemies = Enumerable.Range(0, 6).Select(i => Object.Instantiate(grunt, new Vector3(i * 3, 0, 0), Quaternion.identity).GetComponent<EnemyAI>()).ToArray();
        EnemyCounterTutorial tutorial = Build<EnemyCounterTutorial>(t =>
        {
            t.enemyOne = enemies[0].gameObject; t.enemyTwo = enemies[1].gameObject; t.enemyTree = enemies[2].gameObject;
            t.enemyFour = enemies[3].gameObject; t.enemyFive = enemies[4].gameObject; t.enemySix = enemies[5].gameObject;
        });
        Host.Frame();
        // With five of six dead, three seconds pass without the popup, so every enemy must be
        // gone.
        foreach (EnemyAI e in enemies.Skip(1)) e.TakeDamage(e.startHealth);
        Host.Run(3f);
        Assert.False(tutorial.popup.activeSelf);
        enemies[0].TakeDamage(enemies[0].startHealth);
        // The last enemy is inactive within 0.6 s of its killing blow. The popup is still hidden
        // 2.5 s after the blow and shown by 2.7 s, which brackets two seconds after it disappears.
        Host.Run(0.6f);
        Assert.False(enemies[0].gameObject.activeSelf);
        Host.Run(1.9f);
        Assert.False(tutorial.popup.activeSelf);
        Host.Run(0.2f);
        Assert.True(tutorial.popup.activeSelf);
    }

    [Fact]
    public void LittlePopupsShowOnEnableUntilDisabledAndStillOnTheButton()
    {
        LittlePOPUPS popups = Build<LittlePOPUPS>(p => p.popups = new[] { Plain("a"), Plain("b") });
        Hide(popups.popups);
        // Deactivating and reactivating runs OnEnable, which is expected to show every popup.
        popups.gameObject.SetActive(false);
        popups.gameObject.SetActive(true);
        Assert.True(popups.popups.All(p => p.activeSelf));
        Hide(popups.popups);
        popups.pushButton();
        Assert.True(popups.popups.All(p => p.activeSelf));
        // DisablePopups is permanent for OnEnable: reactivating afterwards leaves the popups
        // hidden, while pushButton still shows them.
        popups.DisablePopupsUpgrade();
        Assert.False(popups.popUpsUpgrade1.activeSelf);
        popups.DisablePopups();
        Assert.DoesNotContain(popups.popups, p => p.activeSelf);
        popups.gameObject.SetActive(false);
        popups.gameObject.SetActive(true);
        Assert.DoesNotContain(popups.popups, p => p.activeSelf);
        popups.pushButton();
        Assert.True(popups.popups.All(p => p.activeSelf));
    }

    [Fact]
    public void CinematicMirrorsItsFlagsEachSecondAndHandsOverAtTheEnd()
    {
        var root = new GameObject("Cinematic");
        // root serves both as the cinematic's object and as the object passed to Build.
        CinematicManager cinematic = Build<CinematicManager>(c =>
        {
            c.CinematicObject = root;
            c.ZoomManagerTrigger = true;
            c.AnimationTrigger1 = true;
            c.AnimationName1 = "Pan";
            c.DialogBox2Trigger = true;
        }, root);
        // After the first frame each managed object's active state matches its trigger flag.
        // AnimationTrigger1 sends "Pan" to animador1, which is read back through lastTrigger.
        Host.Frame();
        Assert.True(cinematic.ZoomManager.activeSelf);
        Assert.False(cinematic.MechsHolder.activeSelf);
        Assert.False(cinematic.Base.activeSelf);
        Assert.False(cinematic.UI.activeSelf);
        Assert.False(cinematic.GameCamera.activeSelf);
        Assert.True(cinematic.DialogBox2.activeSelf);
        Assert.False(cinematic.DialogBox3.activeSelf);
        Assert.Equal("Pan", cinematic.animador1.lastTrigger);

        // Flag changes apply only on the next one-second tick: nothing changes at 0.9 s, and both
        // are applied by 1.1 s.
        cinematic.MechsHolderTrigger = true;
        cinematic.ZoomManagerTrigger = false;
        Host.Run(0.9f);
        Assert.False(cinematic.MechsHolder.activeSelf);
        Host.Run(0.2f);
        Assert.True(cinematic.MechsHolder.activeSelf);
        Assert.False(cinematic.ZoomManager.activeSelf);

        cinematic.CutSceneCamera1Trigger = true;
        Host.Run(1f);
        Assert.True(cinematic.CutSceneCamera1.activeSelf);
        // References are taken before TheEND because the manager destroys itself. One frame later
        // every handed-over object is active and the cut-scene camera is off.
        GameObject[] handedOver = { cinematic.ZoomManager, cinematic.GameCamera, cinematic.UI, cinematic.Spawner, cinematic.Base, cinematic.MechsHolder };
        GameObject cutCamera = cinematic.CutSceneCamera1;
        cinematic.TheEND = true;
        Host.Frame();
        Assert.True(handedOver.All(g => g.activeSelf));
        Assert.False(cutCamera.activeSelf);
        Assert.True(cinematic == null);
    }

    [Fact]
    public void AnimationTriggersFireEachSecondAndClearTheirFirstFlags()
    {
        CinemaAnimationTrigger trigger = Build<CinemaAnimationTrigger>(t =>
        {
            t.isWalking = true; t.isWalking1st = true; t.walkingAnimationName = "Walk";
            t.isIdle1st = true; t.idleAnimationName = "Idle";
        });
        // The first frame fires Walk and clears isWalking1st. isIdle1st stays set because isIdle
        // was still false.
        Host.Frame();
        Assert.Equal("Walk", trigger.animador.lastTrigger);
        Assert.False(trigger.isWalking1st);
        Assert.True(trigger.isIdle1st);
        // After switching to idle, the next one-second tick fires Idle.
        trigger.isIdle = true;
        trigger.isWalking = false;
        Host.Run(1f);
        Assert.Equal("Idle", trigger.animador.lastTrigger);
    }

    [Fact]
    public void MechsFlyOutAndTheSpawnerDeploysThePlayerAndTwoMechsInTurn()
    {
        // Each mech prefab gets its tag and a child Body with an Animator, because the fly-out
        // checks below read GetComponentInChildren<Animator>.
        GameObject Mech(string name, string tag)
        {
            GameObject prefab = Host.Prefab(name);
            prefab.tag = tag;
            new GameObject("Body").transform.parent = prefab.transform;
            prefab.transform.GetChild(0).gameObject.AddComponent<Animator>();
            return prefab;
        }
        MechsSpawner spawner = Build<MechsSpawner>(s =>
        {
            s.player = Mech("Odin", "Player");
            s.mech1 = Mech("C_ KAPPA Mech", "Mechs");
            s.mech2 = Mech("C_ Abraxas", "Mechs");
            s.playerpos = new Vector2(-3, 1);
        });
        // Spawn timeline: no player at 0.16 s, and by 0.22 s the player stands at playerpos with z
        // 0. By 0.42 s the only mech is the Abraxas clone, so mech2 comes before mech1, and by
        // 1.12 s both exist.
        Host.Run(0.16f);
        Assert.Null(GameObject.FindWithTag("Player"));
        Host.Run(0.06f);
        Assert.Equal(new Vector3(-3, 1, 0), GameObject.FindWithTag("Player").transform.position);
        Host.Run(0.2f);
        Assert.Equal("C_ Abraxas(Clone)", GameObject.FindGameObjectsWithTag("Mechs").Single().name);
        Host.Run(0.7f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Mechs").Length);

        // The Odin flag animates only the player. The mechs' lastTrigger stays null until
        // MechsFlyOutTrigger is set.
        MechsFlyOut flyOut = Build<MechsFlyOut>(f => f.OdinFlyOutTrigger = true);
        Host.Frame();
        Assert.Equal("IsFlyOut", GameObject.FindWithTag("Player").GetComponentInChildren<Animator>().lastTrigger);
        Assert.All(GameObject.FindGameObjectsWithTag("Mechs"), m => Assert.Null(m.GetComponentInChildren<Animator>().lastTrigger));
        flyOut.MechsFlyOutTrigger = true;
        Host.Frame();
        Assert.All(GameObject.FindGameObjectsWithTag("Mechs"), m => Assert.Equal("IsFlyOut", m.GetComponentInChildren<Animator>().lastTrigger));
    }

    [Fact]
    public void RainStartsAfterItsTimeAndTheBridgeBlowsUpItsNode()
    {
        // With time = 1 the rain swaps lluviaPrefab on and NolluviaPrefab off by the one-second
        // mark.
        LluviaOn rain = Build<LluviaOn>(l => l.time = 1f);
        Hide(rain.lluviaPrefab);
        var nodeObject = new GameObject("Node");
        Node node = nodeObject.AddComponent<Node>();
        node.enabled = false;
        node.turret = Plain("Turret");
        // One bridge guards a node with a turret and a 1.5 s delay. The other guards a node with
        // no turret and keeps its default settings.
        HoleBridge bridge = Build<HoleBridge>(h => { h.Node = node; h.timeInactive = 1.5f; });
        Node emptyNode = new GameObject("Empty node").AddComponent<Node>();
        emptyNode.enabled = false;
        HoleBridge emptyBridge = Build<HoleBridge>(h => h.Node = emptyNode);
        Host.Frame();
        Assert.False(bridge.DestroyedPrefab.activeSelf);
        Assert.False(bridge.FXplay.isPlaying);
        Host.Run(1f);
        Assert.True(rain.lluviaPrefab.activeSelf);
        Assert.False(rain.NolluviaPrefab.activeSelf);
        // Bridge timeline: the FX plays by 1.55 s. The explosion, destroyed prefab and hidden
        // turret follow by 1.95 s. By 2.95 s the node sprite is hidden and the Node component is
        // destroyed while its GameObject survives.
        Host.Run(0.55f);
        Assert.True(bridge.FXplay.isPlaying);
        Assert.False(bridge.explosionFX.isPlaying);
        Host.Run(0.4f);
        Assert.True(bridge.explosionFX.isPlaying);
        Assert.True(bridge.DestroyedPrefab.activeSelf);
        Assert.False(node.turret.activeSelf);
        Host.Run(1f);
        Assert.False(bridge.nodeSrpite.activeSelf);
        Assert.True(node == null);
        Assert.False(nodeObject == null);
        // The bridge without a turret still hides its sprite and destroys its node.
        Assert.False(emptyBridge.nodeSrpite.activeSelf);
        Assert.True(emptyNode == null);
    }

    [Fact]
    public void EachDestroyedApartmentOpensItsNodeAndAllNineEndTheGameOnce()
    {
        Persistent();
        Build<Base>();
        GameManager gm = Build<GameManager>();
        Hide(gm.gameOverUI);
        NodosApartments block = Build<NodosApartments>(n => n.gameManager = gm);
        // Reads the public field named kind plus number, for example Node3. GetField returns null
        // when no such public field exists, and GetValue then throws.
        GameObject Part(string kind, int i) => (GameObject)typeof(NodosApartments).GetField(kind + i).GetValue(block);
        // All nine nodes start hidden so the test can see each one being opened.
        foreach (int i in Enumerable.Range(1, 9)) Part("Node", i).SetActive(false);
        Host.Frame();
        GameManager.Gold = 100;
        Object.Destroy(Part("Apartment", 1));
        // One destroyed apartment opens only its own node, hides its animation, and resets
        // ApartmentDestroyed to -1.
        Host.Run(1.4f);
        Assert.True(Part("Node", 1).activeSelf);
        Assert.False(Part("Animacion", 1).activeSelf);
        Assert.False(Part("Node", 2).activeSelf);
        Assert.Equal(-1, block.ApartmentDestroyed);
        // Range(2, 8) yields apartments 2 through 9, so all nine are gone.
        foreach (int i in Enumerable.Range(2, 8)) Object.Destroy(Part("Apartment", i));
        Host.Run(1.4f);
        Assert.True(gm.gameOverUI.activeSelf);
        // Saved gold is 20 right after game over and still 20 three seconds later, so the save is
        // not repeated.
        Assert.Equal(20f, Saved().Gold);
        Host.Run(3f);
        Assert.Equal(20f, Saved().Gold);
    }

    [Fact]
    public void FpsCountsTheFramesOfEachSecond()
    {
        FPS fps = Build<FPS>();
        // lastFPS is expected to land at 50 to 52 at the Host's default step. With the 0.05 s step
        // given below, one second holds 20 frames, hence 20 to 22. The counter keeps reporting
        // after GameOver.Menu runs with Menu in the build list.
        Host.Run(1.5f);
        Assert.InRange(fps.lastFPS, 50, 52);
        Host.SetBuildList("Menu");
        Build<GameOver>().Menu();
        Host.Run(2f, 0.05f);
        Assert.InRange(fps.lastFPS, 20, 22);
    }

    [Fact]
    public void WigglesStayNearTheirHomeAndGotoMouseWalksToTheClick()
    {
        MainCamera();
        var wiggler = new GameObject("Wiggle");
        wiggler.transform.position = new Vector3(5, 5, 0);
        // A distance of (1,1,0) around the home point (5,5) bounds the wiggle to 4 to 6 on both
        // axes.
        Wiggle wiggle = Build<Wiggle>(w => { w.distance = new Vector3(1, 1, 0); w.speed = 0.5f; }, wiggler);
        // An amplitude of 2 keeps the drift within ±2 on x.
        PositionWiggle drift = Build<PositionWiggle>(p => p.amplitude = 2f);
        GotoMouse walker = Build<GotoMouse>();
        Host.Frame();
        // The walker starts at the origin and walks toward the click at (3,4), five units away.
        Host.Click(3, 4);
        bool moved = false;
        for (int i = 0; i < 100; i++)
        {
            Host.Frame();
            Vector3 p = wiggle.transform.position;
            Assert.InRange(p.x, 4f, 6f);
            Assert.InRange(p.y, 4f, 6f);
            // moved records any frame off home, so a wiggle that never moves fails.
            moved |= p != new Vector3(5, 5, 0);
            Assert.InRange(drift.transform.position.x, -2f, 2f);
        }
        Assert.True(moved);
        Assert.NotEqual(Vector3.zero, drift.transform.position);
        // After 100 frames the walker is about 3 units out, to one decimal, and two more seconds
        // bring it exactly onto (3,4,0).
        Assert.Equal(3f, walker.transform.position.magnitude, 1);
        Host.Run(2f);
        Assert.Equal(new Vector3(3, 4, 0), walker.transform.position);
    }

    [Fact]
    public void PooledEffectHidesItselfAfterItsTimeOnEachActivation()
    {
        // The object stays active at 0.9 s and is hidden by 1.1 s. Reactivating restarts the same
        // one-second countdown.
        SetInactive effect = Build<SetInactive>(s => s.timeInactive = 1f);
        Host.Run(0.9f);
        Assert.True(effect.gameObject.activeSelf);
        Host.Run(0.2f);
        Assert.False(effect.gameObject.activeSelf);
        effect.gameObject.SetActive(true);
        Host.Run(1.1f);
        Assert.False(effect.gameObject.activeSelf);
    }

    /// <summary>
    /// Counts OnSpawned calls reaching the child, and the test expects exactly one within the first
    /// second.
    /// </summary>
    class Spawned : MonoBehaviour
    {
        public int calls;
        void OnSpawned() => calls++;
    }

    [Fact]
    public void AlteDexExamplesBurnTurnCircleFlyAndAnnounce()
    {
        var turret = new GameObject("Turret");
        var part = new GameObject("Part");
        part.transform.parent = turret.transform;
        MeshRenderer renderer = part.AddComponent<MeshRenderer>();
        Spawned listener = part.AddComponent<Spawned>();
        turret.AddComponent<AlteDex.F3DBurnoutExample>();
        turret.AddComponent<AlteDex.F3DDummyEvent>();
        AlteDex.F3DTurnTable table = Build<AlteDex.F3DTurnTable>(t => t.speed = 90f);
        AlteDex.F3DTrailExample trail = Build<AlteDex.F3DTrailExample>(t => { t.Mult = 2f; t.TimeMult = 1f; });
        var nebulaObject = new GameObject("Nebula");
        nebulaObject.transform.position = new Vector3(0, 0, -9000);
        AlteDex.F3DNebula nebula = nebulaObject.AddComponent<AlteDex.F3DNebula>();
        Host.Run(1f);
        Assert.Equal(1, listener.calls);
        // At t = 1 the burnout value is expected at 2·sin(1)/2, about 0.84.
        Assert.Equal(2f * Mathf.Sin(1f) / 2f, renderer.material.GetFloat(Shader.PropertyToID("_BurnOut")), 2);
        // At 90 degrees per second, one second turns forward onto the x axis, so x ≈ 1.
        Assert.Equal(1f, (table.transform.rotation * Vector3.forward).x, 1);
        // With Mult 2 and TimeMult 1 the trail circles at radius 2: at t = 1, x ≈ 1.68 and z ≈
        // 1.08.
        Assert.Equal(2f * Mathf.Sin(1f), trail.transform.position.x, 2);
        Assert.Equal(2f * Mathf.Cos(1f), trail.transform.position.z, 2);
        // The nebula starts at z = -9000 and, after one second, is expected beyond z = 5000 with a
        // scale between 200 and 799.
        Assert.True(nebula.transform.position.z > 5000f);
        Assert.InRange(nebula.transform.localScale.x, 200f, 799f);
    }
}
