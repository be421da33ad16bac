/*
 * Exercises enemies, waves and the object pool in built scenes. Helpers make a pool from (prefab,
 * amount, expand) tuples, spawn enemies from prefabs and place tagged trigger zones that enemies
 * react to. Survival wires a pool, a base, a survival GameManager and a WaveSpawnerSurvival
 * together. The tests then run simulated time and check the alive counters, money, rounds,
 * positions and animator triggers that the game code updates.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests : Scene
{
    /// <summary>
    /// Each tuple becomes one ObjectPoolItem; expand decides whether the pool may make more copies
    /// than amount once all of them are active.
    /// </summary>
    static ObjectPooler Pool(params (GameObject prefab, int amount, bool expand)[] items) =>
        Build<ObjectPooler>(p => p.itemsToPool = items.Select(i => new ObjectPoolItem
        {
            objectToPool = i.prefab, amountToPool = i.amount, shouldExpand = i.expand
        }).ToList());

    /// <summary>
    /// Matches instantiated copies by the "(Clone)" suffix Unity adds to their names.
    /// </summary>
    static GameObject[] Active(string name) => GameObject.FindGameObjectsWithTag("Enemy").Where(g => g.name == name + "(Clone)").ToArray();

    static EnemyAI Spawn(GameObject prefab, float x) =>
        Object.Instantiate(prefab, new Vector3(x, 0, 0), Quaternion.identity).GetComponent<EnemyAI>();

    /// <summary>
    /// A trigger collider of the given size lets enemies that overlap x react to the tag.
    /// </summary>
    static GameObject Zone(string tag, float x, float size = 2f)
    {
        var zone = new GameObject(tag) { tag = tag };
        zone.transform.position = new Vector3(x, 0, 0);
        Collider(zone, true, size);
        return zone;
    }

    /// <summary>
    /// Each enemy type gets ten expandable pooled copies. Starting money is 0, so skip-wave payouts
    /// can be read straight from PlayerStats.Money. The spawner places enemies at x 40 and wins
    /// after its 12 second Timer.
    /// </summary>
    WaveSpawnerSurvival Survival(int startWave, params EnemyType[] types)
    {
        Persistent();
        Audio();
        Build<PlayerStats>(p => p.StartMoney = 0);
        Pool(types.Select(t => (t.enemy, 10, true)).ToArray());
        Build<Base>();
        GameManager gm = Build<GameManager>(g => g.isSurvivialStage = true);
        Hide(gm.completeLevelUI, gm.gameOverUI);
        return Build<WaveSpawnerSurvival>(w =>
        {
            w.enemyTypes = types;
            w.startWave = startWave;
            w.gameManager = gm;
            w.isTimeToWin = true;
            w.Timer = 12f;
            w.xSpawnPos = 40f;
        });
    }

    [Fact]
    public void SurvivalSpawnsPooledWavesOnItsCountdownAndWinsWhenTheTimerRunsOut()
    {
        GameObject grunt = EnemyPrefab("Grunt");
        WaveSpawnerSurvival spawner = Survival(0, new EnemyType { name = "Grunt", enemy = grunt, weight = 1 });
        // The first frame starts round 1 with one grunt at the spawn position.
        Host.Frame();
        Assert.Equal(1, PlayerStats.Rounds);
        Assert.Single(Active("Grunt"));
        Assert.Equal(1, WaveSpawnerSurvival.EnemiesAlive);
        Assert.Equal(40f, Active("Grunt")[0].transform.position.x, 1);

        // Round 2 has started by 5.5 seconds, and round 3 together with the win by 12.5, just
        // after the 12 second Timer.
        Host.Run(1f);
        Assert.Equal("04", spawner.waveCountdownText.text);
        Assert.Equal(WaveSpawnerSurvival.EnemiesAlive.ToString(), spawner.enemiesAliveText.text);
        Assert.True(spawner.NextWave.gameObject.activeSelf);
        Host.Run(4.5f);
        Assert.Equal(2, PlayerStats.Rounds);
        Assert.Equal(Active("Grunt").Length, WaveSpawnerSurvival.EnemiesAlive);
        Assert.False(spawner.gameManager.completeLevelUI.activeSelf);
        Host.Run(7f);
        Assert.Equal(3, PlayerStats.Rounds);
        Assert.True(spawner.gameManager.completeLevelUI.activeSelf);
    }

    [Fact]
    public void SkipWavePaysTheCountdownsMoneyAndStartsTheNextWave()
    {
        GameObject grunt = EnemyPrefab("Grunt");
        WaveSpawnerSurvival spawner = Survival(0, new EnemyType { name = "Grunt", enemy = grunt, weight = 1 });
        Host.Run(2f);
        // The money text begins with a two-character prefix, "$ " as the later check shows, so the
        // number starts at index 2. Skipping pays that shown amount on top of the 0 starting
        // money.
        int shown = int.Parse(spawner.nextWaveMoney.text.Substring(2));
        Assert.InRange(shown, 1400, 1600);
        spawner.skipWave();
        Assert.Equal(shown, PlayerStats.Money);
        Assert.Equal(2, PlayerStats.Rounds);
        Host.Frame();
        // After the skip, the next countdown shows $ 2490.
        Assert.Equal("$ 2490", spawner.nextWaveMoney.text);
    }

    [Theory]
    [InlineData(0, "Grunt")]
    [InlineData(1, "Tank")]
    public void WaveTypesOpenAtTheirWaveStartAndArePickedByWeight(int startWave, string spawned)
    {
        // With startWave 0 only the grunt is open, so it is picked even at weight 0. With
        // startWave 1 the tank, whose waveStart is 2, is open too, and its weight of 1 beats the
        // grunt's 0.
        Survival(startWave,
            new EnemyType { name = "Grunt", enemy = EnemyPrefab("Grunt"), waveStart = 0, weight = 0 },
            new EnemyType { name = "Tank", enemy = EnemyPrefab("Tank"), waveStart = 2, weight = 1 });
        Host.Frame();
        Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
        Assert.Single(Active(spawned));
    }

    [Fact]
    public void RandomizerGrowsWavesShrinksIntervalsAndPicksByWeight()
    {
        // Enemy counts grow from 5 to 7 between waves 0 and 1; spawn intervals fall from 4 seconds
        // at wave 0 to about 1.537 at wave 3.
        Assert.Equal(5, Randomizer.GetEnemyCount(0));
        Assert.Equal(7, Randomizer.GetEnemyCount(1));
        Assert.Equal(4f, Randomizer.GetSpawnInterval(0), 3);
        Assert.Equal(1.537f, Randomizer.GetSpawnInterval(3), 2);
        var types = new List<EnemyType> { new EnemyType { weight = 0 }, new EnemyType { weight = 3 }, new EnemyType { weight = 0 } };
        // A single nonzero weight is always chosen. With all weights zero, index 0 comes back.
        // With weights 1, 0, 1, about half of 200 picks land on each end and none on the middle.
        for (int i = 0; i < 20; i++) Assert.Equal(1, Randomizer.GetWeightedIndex(types));
        types[1].weight = 0;
        Assert.Equal(0, Randomizer.GetWeightedIndex(types));
        types[0].weight = types[2].weight = 1;
        var picks = Enumerable.Range(0, 200).Select(_ => Randomizer.GetWeightedIndex(types)).ToList();
        Assert.InRange(picks.Count(p => p == 0), 70, 130);
        Assert.Equal(200, picks.Count(p => p != 1));
    }

    [Fact]
    public void PoolReusesInactiveCopiesAndGrowsOnlyWhenAllowed()
    {
        GameObject fixedOne = EnemyPrefab("Fixed"), growing = EnemyPrefab("Growing");
        // Fixed holds one copy and cannot grow; Growing holds one copy and may grow.
        ObjectPooler pool = Pool((fixedOne, 1, false), (growing, 1, true));
        Host.Frame();
        Assert.Equal(0, WaveSpawnerSurvival.EnemiesAlive);
        Assert.Equal(0, WaveSpawner.EnemiesAlive);

        // Asking twice without activating returns the same copy: the pool hands out inactive
        // copies and does not activate them itself.
        GameObject first = pool.GetPooledObject("Fixed");
        Assert.Same(first, pool.GetPooledObject("Fixed"));
        first.SetActive(true);
        Assert.Null(pool.GetPooledObject("Fixed"));
        pool.GetPooledObject("Growing").SetActive(true);
        // With the only Growing copy active, a new clone is made, so the list holds three: one
        // Fixed and two Growing.
        GameObject grown = pool.GetPooledObject("Growing");
        Assert.Equal("Growing(Clone)", grown.name);
        Assert.Equal(3, pool.pooledObjects.Count);
        Assert.Null(pool.GetPooledObject("Unknown"));
        first.SetActive(false);
        Assert.Same(first, pool.GetPooledObject("Fixed"));
    }

    [Fact]
    public void KilledEnemyPlaysItsDeathSoundThenPaysTheBountyLeavesASpriteAndGoesBackToThePool()
    {
        // ONUBountymk1 is unlocked for this test; with an inGameValue of 10, the money paid comes
        // to 12.
        Persistent("ONUBountymk1");
        AudioManager audio = Audio("Splat");
        Build<PlayerStats>(p => p.StartMoney = 0);
        EnemyAI enemy = Spawn(EnemyPrefab("Grunt", e =>
        {
            e.AudioDeathName = "Splat";
            e.inGameValue = 10;
            e.minGoldPay = 3;
            e.maxGoldPay = 4;
        }), 0);
        Host.Frame();
        Assert.Equal(1, WaveSpawnerSurvival.EnemiesAlive);

        // Dying lowers the alive count at once and starts the death sound and the death animation.
        // Money arrives only between 0.3 and 0.6 seconds; the gold paid is 3 with a minimum of 3
        // and a maximum of 4.
        enemy.TakeDamage(enemy.startHealth);
        Assert.Equal(0, WaveSpawnerSurvival.EnemiesAlive);
        Assert.True(audio.sounds[0].source.isPlaying);
        Assert.Equal("EnemyDeath", enemy.GetComponent<Animator>().lastTrigger);
        Host.Run(0.3f);
        Assert.Equal(0, PlayerStats.Money);
        Host.Run(0.3f);
        Assert.Equal(12f, PlayerStats.Money, 3);
        Assert.Equal(3f, GameManager.Gold);
        Assert.Equal(1, GameManager.killCount);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.Equal(1, Found("Dead1(Clone)", "Dead2(Clone)", "Dead3(Clone)"));

        // A second killing blow leaves the alive count at 0 rather than counting the death again.
        enemy.TakeDamage(enemy.startHealth);
        Assert.Equal(0, WaveSpawnerSurvival.EnemiesAlive);
    }

    [Fact]
    public void KnockbackShrinksWithMass()
    {
        Persistent();
        Audio();
        // Both take 240 damage with health to spare: mass 1 is pushed 1 unit and mass 4 a quarter
        // of that, 0.25.
        EnemyAI light = Spawn(EnemyPrefab("Light", e => e.startHealth = 10000), 0);
        EnemyAI heavy = Spawn(EnemyPrefab("Heavy", e => { e.startHealth = 10000; e.Mass = 4; }), 0);
        light.TakeDamage(240);
        heavy.TakeDamage(240);
        Assert.Equal(1f, light.transform.position.x, 3);
        Assert.Equal(0.25f, heavy.transform.position.x, 3);
    }

    [Fact]
    public void SlowGroundSlowsGroundUnitsAndATrapFreezesUntilLeft()
    {
        Persistent();
        Audio();
        EnemyAI enemy = Spawn(EnemyPrefab("Grunt"), 0);
        Host.Frame();
        // Returns the distance moved toward negative x in the given time; at full speed that is 1
        // unit per 0.2 seconds.
        float Walked(float seconds)
        {
            float from = enemy.transform.position.x;
            Host.Run(seconds);
            return from - enemy.transform.position.x;
        }
        Assert.Equal(1f, Walked(0.2f), 2);
        // A wide slow zone cuts the pace to a third; disabling it restores full speed after a
        // frame.
        GameObject slow = Zone("SlowDown", -1f, 20f);
        Host.Frame();
        Assert.Equal(1f / 3f, Walked(0.2f), 2);
        slow.SetActive(false);
        Host.Frame();
        Assert.Equal(1f, Walked(0.2f), 2);

        // A trap at the enemy's own position stops it fully and sets EnemyFreeze; the 0.04 seconds
        // let the overlap register before measuring. Disabling the trap sets EnemyWalk and gives
        // full speed again.
        GameObject trap = Zone("SlowDownTrap", enemy.transform.position.x);
        Host.Run(0.04f);
        Assert.Equal(0f, Walked(0.2f), 3);
        Assert.Equal("EnemyFreeze", enemy.GetComponent<Animator>().lastTrigger);
        trap.SetActive(false);
        Host.Frame();
        Assert.Equal("EnemyWalk", enemy.GetComponent<Animator>().lastTrigger);
        Assert.Equal(1f, Walked(0.2f), 2);
    }

    [Fact]
    public void RangedUnitStopsAtItsRangePointAndFiresItsAmmoThenReloads()
    {
        Persistent();
        Audio();
        GameObject shot = Host.Prefab("Shot");
        // The pool may grow, so every shot fired stays countable as an active pooled object.
        Pool((shot, 1, true));
        EnemyAI shooter = Spawn(EnemyPrefab("Shooter", e =>
        {
            e.isRangedUnit = true;
            e.isMeleeUnit = false;
            e.bulletPrefab = shot;
            e.maxAmmo = 2;
            e.reloadTime = 1f;
        }), 0);
        // The range point one unit ahead stops the shooter, which then fires.
        Zone("Range1", -1f);
        Host.Run(0.5f);
        // Trace with maxAmmo 2 and reloadTime 1: two shots by 0.5 s, no more at 1.3 s, then two
        // more per reload, giving 4, 6 and 8.
        Assert.Equal(2, CountShots());
        Host.Run(0.8f);
        Assert.Equal(2, CountShots());
        // Each reload refills one magazine of exactly maxAmmo.
        Host.Run(1f);
        Assert.Equal(4, CountShots());
        Host.Run(2f);
        Assert.Equal(6, CountShots());
        Host.Run(2f);
        Assert.Equal(8, CountShots());
        Host.Run(1f);
        // After the shooting, a further second leaves its position unchanged, so it stays stopped
        // at the range point.
        float x = shooter.transform.position.x;
        Host.Run(1f);
        Assert.Equal(x, shooter.transform.position.x, 3);
    }

    /// <summary>
    /// Counts active objects in the shared pool; the shot prefab is the only pooled item in the
    /// ranged test.
    /// </summary>
    static int CountShots() => ObjectPooler.SharedInstance.pooledObjects.Count(o => o.activeSelf);

    [Fact]
    public void ExplosiveUnitHitsTheBaseOnceAndDies()
    {
        Persistent();
        Audio();
        var home = new GameObject("Base") { tag = "Base" };
        Collider(home, false, 2f);
        Build<Base>(b => b.startHealth = 100, home);
        // Spawned 2 units from the base, the bomber reaches it within a second, deals its 30 melee
        // damage once, taking the base from 100 to 70, and is dead. Later seconds do no further
        // damage, and the bomber is deactivated.
        EnemyAI bomber = Spawn(EnemyPrefab("Bomber", e => { e.isExplosive = true; e.meleeDamage = 30; }), 2f);
        Host.Run(1f);
        Assert.Equal(70f, Base.BaseHP);
        Assert.True(bomber.isDead);
        Host.Run(3f);
        Assert.Equal(70f, Base.BaseHP);
        Assert.False(bomber.gameObject.activeSelf);
    }

    [Fact]
    public void HeathEnemyDiesOnceIsCountedAsAKillAndGoesBackToThePool()
    {
        GameObject go = Host.Prefab("Egg");
        Heath heath = go.AddComponent<Heath>();
        heath.health = 50;
        heath.Mass = 1;
        heath.DeathSprite = new[] { Host.Prefab("Dead1"), Host.Prefab("Dead2"), Host.Prefab("Dead3") };
        // Instantiating the component clones its whole GameObject and returns the clone's Heath.
        // The alive counters are set to 1 by hand so a single decrement shows in both.
        heath = Object.Instantiate(heath);
        WaveSpawnerSurvival.EnemiesAlive = WaveSpawner.EnemiesAlive = 1;
        Host.Frame();

        // 50 health minus 30 leaves 20. The next hit kills, and the third must not count again, so
        // both counters end at 0.
        heath.TakeDamage(30);
        Assert.False(heath.isDead);
        heath.TakeDamage(30);
        heath.TakeDamage(30);
        Assert.Equal(0, WaveSpawnerSurvival.EnemiesAlive);
        Assert.Equal(0, WaveSpawner.EnemiesAlive);
        // Within a second the kill is counted, the object is deactivated and one of the three
        // death sprites is placed.
        Host.Run(1f);
        Assert.Equal(1, GameManager.killCount);
        Assert.False(heath.gameObject.activeSelf);
        Assert.Equal(1, Found("Dead1(Clone)", "Dead2(Clone)", "Dead3(Clone)"));
    }
}
