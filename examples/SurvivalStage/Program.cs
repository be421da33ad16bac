// The start: does Unity's part for one survival stage. It builds the stage as its scene would
// hold it, with the game's own classes, then plays it: builds a wall, shoots the nearest enemy,
// and runs frames until the stage is won or lost, printing how it goes and the saved result.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Serves both as the enemy prefab's layer and, shifted, as the gun's whatToHit mask (1
    /// &lt;&lt; 8 = 256), so the two stay in step when it changes.
    /// </summary>
    const int EnemyLayer = 8;

    /// <summary>
    /// Makes a fresh named object holding only a T. Despite the name, it also builds the images,
    /// buttons, sprite renderers and audio sources used below.
    /// </summary>
    static T Text<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// The manager's panels and stars start inactive. The main loop reads activeSelf on the two
    /// panels to tell when the stage has ended.
    /// </summary>
    static GameObject Hidden(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static BoxCollider2D Box(GameObject go, bool trigger, float size)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.isTrigger = trigger;
        box.size = new Vector2(size, size);
        return box;
    }

    /// <summary>
    /// Builds the one enemy template that the pool and the spawner's enemy type both use. Its
    /// "Enemy" tag is what the main loop searches for targets and what rocket checks before it
    /// deals damage.
    /// </summary>
    static GameObject EnemyPrefab()
    {
        GameObject enemy = Host.Prefab("Kaiju");
        enemy.tag = "Enemy";
        enemy.layer = EnemyLayer;
        enemy.AddComponent<Animator>();
        Box(enemy, true, 1f);
        EnemyAI ai = enemy.AddComponent<EnemyAI>();
        ai.startHealth = 100;
        ai.startSpeedmin = 0.04f;
        ai.startSpeedmax = 0.06f;
        ai.Mass = 2;
        ai.inGameValue = 25;
        ai.minGoldPay = 5;
        ai.maxGoldPay = 10;
        // Matches the third sound given to AudioManager in Main. A name with no matching sound
        // would only log a warning when played.
        ai.AudioDeathName = "KaijuDeath";
        ai.heathbar = Text<Image>("Health bar");
        ai.firePoint = new GameObject("Enemy fire point").transform;
        ai.DeathSprite = new[] { Host.Prefab("Remains A"), Host.Prefab("Remains B"), Host.Prefab("Remains C") };
        return enemy;
    }

    /// <summary>
    /// Template for the shop's only blueprint. Its box is solid, unlike the enemy's trigger box.
    /// </summary>
    static GameObject WallPrefab()
    {
        GameObject wall = Host.Prefab("Wall");
        wall.tag = "DamageableObject";
        Box(wall, false, 1f);
        DamageableObject building = wall.AddComponent<DamageableObject>();
        building.startHealth = 300;
        building.hasVFX = true;
        building.DamageEffect = Host.Prefab("Rubble");
        return wall;
    }

    /// <summary>
    /// Order matters here. The save folder and its path are set before userData wakes. Every
    /// component whose fields must be filled before Awake is added to an inactive object, filled,
    /// and then activated, because a component added to an active object wakes at once.
    /// </summary>
    static void Main()
    {
        Host.NewScene();
        // Makes a fresh folder for each run, named with a 32-digit hex GUID, so the stage's save
        // writes land on a copy and never on the files beside the program.
        string saves = Path.Combine(Path.GetTempPath(), "survival-stage-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(saves);
        foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "StreamingAssets")))
            File.Copy(file, Path.Combine(saves, Path.GetFileName(file)));
        // userData reads User01SaveData.json and MechsStats.json from this path in its Awake, so
        // the path must be set before the User data object is made.
        Host.SetStreamingAssetsPath(saves);

        // Camera.main finds the enabled camera on an active object tagged MainCamera, and
        // ArmRotation and CameraShake both go through it. Screen points map one to one around the
        // camera, so a click at (x, y) lands on world (x + camera x, y + camera y).
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();

        var gmObject = new GameObject("GM") { tag = "GM" };
        gmObject.AddComponent<CameraShake>();
        gmObject.AddComponent<GameMaster>();

        new GameObject("User data").AddComponent<userData>();
        new GameObject("Tech status").AddComponent<ChequeoDeMejorasCompradas>();
        // Kept inactive while its sounds are filled. AudioManager.Awake gives each sound an
        // AudioSource, and on an active object Awake would run inside AddComponent, before sounds
        // is set.
        var audioObject = new GameObject("Audio");
        audioObject.SetActive(false);
        audioObject.AddComponent<AudioManager>().sounds = new[]
        {
            new Sound { name = "SniperShoot" }, new Sound { name = "ReloadingPlayer" }, new Sound { name = "KaijuDeath" },
        };
        audioObject.SetActive(true);

        new GameObject("Player stats").AddComponent<PlayerStats>().StartMoney = 300;

        // Base.Awake sets the static BaseHP from startHealth, which is 500 by default, so the
        // first status line shows 500.
        var home = new GameObject("Base") { tag = "Base" };
        home.transform.position = new Vector3(-9, 0, 0);
        home.AddComponent<BoxCollider2D>().size = new Vector2(2, 12);
        home.AddComponent<Base>();

        // Uses the same inactive, fill, activate pattern as the audio object, so every GameManager
        // field is set before its Awake runs.
        var managerObject = new GameObject("Game manager");
        managerObject.SetActive(false);
        GameManager manager = managerObject.AddComponent<GameManager>();
        manager.isSurvivialStage = true;
        manager.gameOverUI = Hidden("Game over");
        manager.completeLevelUI = Hidden("Level complete");
        manager.Star1 = Hidden("Star 1");
        manager.Star2 = Hidden("Star 2");
        manager.Star3 = Hidden("Star 3");
        manager.GoldFinalTextWIN = Text<Text>("Gold won");
        manager.StarsFinalTextWIN = Text<Text>("Stars won");
        manager.killCountFinalTextWIN = Text<Text>("Kills won");
        manager.GoldFinalTextLOSE = Text<Text>("Gold kept");
        manager.StarsFinalTextLOSE = Text<Text>("Stars kept");
        manager.killCountFinalTextLOSE = Text<Text>("Kills kept");
        managerObject.SetActive(true);

        GameObject enemy = EnemyPrefab();
        var poolObject = new GameObject("Object pooler");
        poolObject.SetActive(false);
        poolObject.AddComponent<ObjectPooler>().itemsToPool.Add(new ObjectPoolItem { objectToPool = enemy, amountToPool = 30, shouldExpand = true });
        poolObject.SetActive(true);

        var spawnerObject = new GameObject("Wave spawner");
        spawnerObject.SetActive(false);
        WaveSpawnerSurvival spawner = spawnerObject.AddComponent<WaveSpawnerSurvival>();
        spawner.enemyTypes = new[] { new EnemyType { name = "Kaiju", enemy = enemy, waveStart = 0, weight = 1 } };
        spawner.gameManager = manager;
        // With isTimeToWin set, the 45 s Timer is what wins the stage, and the final message
        // reports a win as the survival timer running out.
        spawner.isTimeToWin = true;
        spawner.Timer = 45f;
        // Enemies appear at x = 12 with y between -4 and 4, on the far side from the player at x =
        // -7 and the base at x = -9.
        spawner.xSpawnPos = 12f;
        spawner.yMinSpawnPos = -4f;
        spawner.yMaxSpawnPos = 4f;
        spawner.timeBetweenWaves = 10f;
        spawner.waveCountdownText = Text<Text>("Countdown");
        spawner.enemiesAliveText = Text<Text>("Enemies alive");
        spawner.TimerText = Text<Text>("Timer");
        spawner.nextWaveMoney = Text<Text>("Next wave money");
        spawner.NextWave = Text<Button>("Next wave");
        spawnerObject.SetActive(true);

        var nodeUIObject = new GameObject("Node UI");
        NodeUI nodeUI = nodeUIObject.AddComponent<NodeUI>();
        nodeUI.ui = Hidden("Node UI panel");
        nodeUI.upgradeCost = Text<Text>("Upgrade cost");
        nodeUI.sellAmount = Text<Text>("Sell amount");
        nodeUI.upgradeButton = Text<Button>("Upgrade");
        new GameObject("Build manager").AddComponent<BuildManager>().nodeUI = nodeUI;
        Shop shop = new GameObject("Shop").AddComponent<Shop>();
        // At cost 100, the wall would sell back for 50, because GetSellAmount halves the cost.
        shop.DamageTurret = new TurretBlueprint { prefab = WallPrefab(), cost = 100 };

        // Placed at (-4, 0), the world point that the first Host.Click picks while the camera sits
        // at the origin.
        var nodeObject = new GameObject("Node");
        nodeObject.transform.position = new Vector3(-4, 0, 0);
        nodeObject.SetActive(false);
        nodeObject.AddComponent<SpriteRenderer>();
        Node node = nodeObject.AddComponent<Node>();
        node.TriggerCollider = Box(nodeObject, true, 1f);
        node.Collider = Box(nodeObject, false, 1f);
        node.DropPod = Host.Prefab("Drop pod");
        node.hoverSprite = Text<SpriteRenderer>("Hover").gameObject;
        node.IncomingSprite = Text<SpriteRenderer>("Incoming").gameObject;
        node.notMoneySprite = Text<SpriteRenderer>("No money").gameObject;
        node.notMonetSound = Text<AudioSource>("No money sound");
        nodeObject.SetActive(true);

        var player = new GameObject("Player");
        player.transform.position = new Vector3(-7, 0, 0);
        player.SetActive(false);
        player.AddComponent<Animator>();
        player.AddComponent<ArmRotation>();
        Weapon gun = player.AddComponent<Weapon>();
        gun.firePoint = new GameObject("Fire point").transform;
        gun.firePoint.parent = player.transform;
        gun.firePoint.position = player.transform.position;
        gun.reloadingBar = Text<Image>("Reloading bar");
        gun.MuzzeflashPrefab = Host.Prefab("Muzzle flash").transform;
        gun.BulletTrailPrefab = Host.Prefab("Bullet trail").transform;
        gun.whatToHit = 1 << EnemyLayer;
        player.SetActive(true);

        // The first frame runs Start on every awoken, live behaviour before anything is printed.
        Host.Frame();
        Console.WriteLine($"Survival stage: money {PlayerStats.Money}, base HP {Base.BaseHP}, gun damage {gun.OdinDamage}");

        // The click is only handled during the frame that follows, so node.turret and money are
        // read after that frame.
        shop.SelectDamageTurret();
        Host.Click(-4, 0);
        Host.Frame();
        Console.WriteLine($"Wall built on the node: {node.turret != null} ({node.turret?.name}); money {PlayerStats.Money}");

        // rounds mirrors PlayerStats.Rounds, so each new wave is printed once.
        int rounds = 0;
        int frame = 0;
        // Runs until one of the two end panels shows, or for at most 100 * 50 = 5000 frames.
        while (!manager.gameOverUI.activeSelf && !manager.completeLevelUI.activeSelf && frame < 100 * 50)
        {
            frame++;
            // Picks the Enemy-tagged object nearest the player, or null when there is none in the
            // scene.
            GameObject target = GameObject.FindGameObjectsWithTag("Enemy")
                .OrderBy(e => Vector3.Distance(e.transform.position, player.transform.position)).FirstOrDefault();
            // Fires at the target every 12th frame. The camera position is subtracted because
            // clicks are given relative to the camera, which CameraShake may have moved.
            if (target != null && frame % 12 == 0)
                Host.Click(target.transform.position.x - camera.transform.position.x, target.transform.position.y - camera.transform.position.y);
            Host.Frame();
            if (PlayerStats.Rounds != rounds)
            {
                rounds = PlayerStats.Rounds;
                Console.WriteLine($"[{Time.time,5:F1} s] wave {rounds} starts");
            }
            // Prints a status line every 250th frame.
            if (frame % 250 == 0)
                Console.WriteLine($"[{Time.time,5:F1} s] money {PlayerStats.Money}, base HP {Base.BaseHP}, kills {GameManager.killCount}, " +
                                  $"gold {GameManager.Gold}, enemies alive {spawner.enemiesAliveText.text}");
        }

        Console.WriteLine(manager.completeLevelUI.activeSelf ? $"[{Time.time,5:F1} s] Stage won: the survival timer ran out."
                                                             : $"[{Time.time,5:F1} s] Stage lost: the base fell.");
        Console.WriteLine($"Money {PlayerStats.Money}, base HP {Base.BaseHP}, kills {GameManager.killCount}");
        // The stage's writes went to the copied folder, so the save is read back from there.
        GameManager.User01SaveData save = JsonUtility.FromJson<GameManager.User01SaveData>(File.ReadAllText(Path.Combine(saves, "User01SaveData.json")));
        Console.WriteLine($"Saved: stars {save.stars}, gold {save.Gold}, kill count {save.killCount}");
        Host.NewScene();
        // Removes the copied save folder together with everything in it.
        Directory.Delete(saves, true);
    }
}
