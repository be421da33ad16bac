/*
 * Tests enemy attacks on the player's buildings and base, the boss and its egg, and how buildings
 * take damage, shield, regenerate and die. Building makes a DamageableObject-tagged object with a
 * solid 1-unit collider, an Animator and an AudioSource. Home makes a Base-tagged object with a
 * 2-unit collider and sets its health before it wakes. Results are read from health bars,
 * Base.BaseHP, PlayerStats.Money, the WaveSpawner counters and objects found by name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SiegeTests : Scene
{
    static DamageableObject Building(float x, System.Action<DamageableObject> setup = null)
    {
        var go = new GameObject("Wall") { tag = "DamageableObject" };
        go.transform.position = new Vector3(x, 0, 0);
        Collider(go, false);
        go.AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        // setup may be null, and then Build only fills unset references.
        return Build(setup, go);
    }

    static Base Home(float x, float hp)
    {
        var home = new GameObject("Base") { tag = "Base" };
        home.transform.position = new Vector3(x, 0, 0);
        Collider(home, false, 2f);
        return Build<Base>(b => b.startHealth = hp, home);
    }

    [Fact]
    public void EnemyBulletHitsDefencesAndTheBaseLeavesItsImpactAndCanBeShotDown()
    {
        Persistent();
        Audio("Splash");
        GameObject impact = Host.Prefab("Impact");
        GameObject shell = Host.Prefab("Shell");
        Collider(shell, true, 0.2f);
        EnemyBullet2 template = shell.AddComponent<EnemyBullet2>();
        template.impactEffect = impact;
        template.AudioSplashName = "Splash";
        // There is only one Impact, but the pool may grow, so every bullet's hit can still show an
        // impact.
        Build<ObjectPooler>(p => p.itemsToPool = new System.Collections.Generic.List<ObjectPoolItem>
        {
            new ObjectPoolItem { objectToPool = impact, amountToPool = 1, shouldExpand = true },
        });
        DamageableObject wall = Building(-2f, d => d.startHealth = 1000);
        DamageableObject shed = Building(-4f, d => { d.startHealth = 1000; d.isDefence = false; });
        Home(-10f, 500);
        // The wall stands at -2 with 1000 health and the non-defence shed at -4. The bullets start
        // at y 0, 5 and -5, so only atWall starts in line with the buildings.
        EnemyBullet2 atWall = Object.Instantiate(template, new Vector3(0, 0, 0), Quaternion.identity);
        EnemyBullet2 atBase = Object.Instantiate(template, new Vector3(0, 5, 0), Quaternion.identity);
        EnemyBullet2 shotDown = Object.Instantiate(template, new Vector3(0, -5, 0), Quaternion.identity);
        Host.Frame();

        // Two hits of 5 shoot the bullet down; the first leaves it active.
        shotDown.TakeDamage(5);
        Assert.True(shotDown.gameObject.activeSelf);
        shotDown.TakeDamage(5);
        Assert.False(shotDown.gameObject.activeSelf);
        Host.Run(0.2f);
        Assert.False(atWall.gameObject.activeSelf);
        // A fill of 0.85 means the wall lost 150 of its 1000.
        Assert.Equal(0.85f, wall.healthBar.fillAmount, 3);
        // Exactly one pooled object is active, and it is the Impact clone.
        Assert.Equal("Impact(Clone)", ObjectPooler.SharedInstance.pooledObjects.Single(o => o.activeSelf).name);
        // atBase is placed at -3, between the wall and the shed. It reaches the base, taking 50 of
        // its 500, and passes the shed, which is not a defence, without harming it.
        atBase.transform.position = new Vector3(-3f, 0, 0);
        Host.Run(0.6f);
        Assert.False(atBase.gameObject.activeSelf);
        Assert.Equal(450f, Base.BaseHP);
        Assert.Equal(1f, shed.healthBar.fillAmount);
    }

    [Fact]
    public void BossWalksItsWaypointsSpawnsAtEachStopAndLeavesAfterTheLast()
    {
        var path = new GameObject("Waypoints");
        foreach (float x in new[] { 5f, 0f })
        {
            var point = new GameObject("Point");
            point.transform.position = new Vector3(x, 0, 0);
            point.transform.parent = path.transform;
        }
        path.AddComponent<Waypoints>();
        GameObject bossPrefab = Host.Prefab("Boss");
        bossPrefab.AddComponent<Animator>();
        Boss1 template = bossPrefab.AddComponent<Boss1>();
        // Wire runs before startSpeed and the other fields are set, so nothing is left for it to
        // fill. Instantiate wakes the copy, which counts itself in WaveSpawner.EnemiesAlive.
        Wire(template);
        template.startSpeed = 5f;
        template.spawnNumber = 2;
        template.enemies = new[] { Host.Prefab("Minion") };
        template.enemies[0].tag = "Minion";
        Boss1 boss = Object.Instantiate(template, new Vector3(10, 0, 0), Quaternion.identity);
        Assert.Equal(1, WaveSpawner.EnemiesAlive);

        Host.Run(0.9f);
        Assert.Equal(0, Found("Minion(Clone)"));
        Host.Run(0.9f);
        // At speed 5 the boss covers the 5 units to the first waypoint in about 1 s. The check
        // rounds to 0 decimals. spawnNumber 2 has then put two minions out.
        Assert.Equal(5f, boss.transform.position.x, 0);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Minion").Length);
        // After the last waypoint, at 0, the boss is gone, the alive count is back to 0 and the
        // minion count is unchanged.
        Host.Run(3f);
        Assert.True(boss == null);
        Assert.Equal(0, WaveSpawner.EnemiesAlive);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Minion").Length);
    }

    [Fact]
    public void BossHitsTheBaseWhileTouchingItAndPaysItsGoldOnceEachTimeItIsKilled()
    {
        Build<PlayerStats>(p => p.StartMoney = 0);
        Home(0f, 500f);
        // The boss's 2-unit collider at 1 overlaps the base's at 0. Over 3 s, meleeDamage 10 at
        // fireRate 5 takes 40 to 50 of the base's 500.
        Boss1 boss = Boss(1f, b => { b.startSpeed = 0f; b.meleeDamage = 10f; b.fireRate = 5f; b.goldValue = 100; });
        Host.Run(3f);
        Assert.InRange(Base.BaseHP, 500f - 10f * 5, 500f - 10f * 4);

        boss.TakeDamage(300);
        boss.TakeDamage(300);
        boss.TakeDamage(300);
        Assert.Equal("IsDead", boss.GetComponent<Animator>().lastTrigger);
        // The 100 gold is paid between 1.9 s and 2.1 s after death.
        // WaveSpawnerSurvival.EnemiesAlive goes from 0 to -1.
        Host.Run(1.9f);
        Assert.Equal(0f, PlayerStats.Money);
        Host.Run(0.2f);
        Assert.Equal(100f, PlayerStats.Money);
        Assert.Equal(-1, WaveSpawnerSurvival.EnemiesAlive);
        Assert.False(boss.gameObject.activeSelf);

        // The same boss, reactivated and killed again, pays another 100.
        boss.gameObject.SetActive(true);
        boss.TakeDamage(1000);
        Host.Run(2f);
        Assert.Equal(200f, PlayerStats.Money);
    }

    [Fact]
    public void BossEggHatchesOnePooledEnemyAndCloses()
    {
        Persistent();
        Audio();
        GameObject hatchling = EnemyPrefab("Hatchling");
        Build<ObjectPooler>(p => p.itemsToPool = new System.Collections.Generic.List<ObjectPoolItem>
        {
            new ObjectPoolItem { objectToPool = hatchling, amountToPool = 2, shouldExpand = false },
        });
        var eggObject = new GameObject("Egg");
        eggObject.transform.position = new Vector3(3, 1, 0);
        // The egg at (3, 1) hatches one pooled Hatchling between 0.26 s and 0.30 s, at a height of
        // about 0.8. It is still active then and gone by 0.6 s.
        BossEgg egg = Build<BossEgg>(e => { e.enemies = new[] { EnemyPrefab("Never"), hatchling }; e.enemiesArrayNumber = 2; }, eggObject);
        Host.Run(0.26f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        Host.Run(0.04f);
        GameObject hatched = GameObject.FindGameObjectsWithTag("Enemy").Single();
        Assert.Equal("Hatchling(Clone)", hatched.name);
        Assert.Equal(0.8f, hatched.transform.position.y, 1);
        Assert.True(egg.gameObject.activeSelf);
        Host.Run(0.3f);
        Assert.False(egg.gameObject.activeSelf);
    }

    [Fact]
    public void ShieldTakesDamageFirstThenHealthUntilTheBuildingFalls()
    {
        DamageableObject wall = Building(0f, d =>
        {
            d.startHealth = 100;
            d.HasShield = true;
            d.startShield = 50;
            d.baseShieldRegen = 0;
            d.hasVFX = true;
            d.DamageEffect = Host.Prefab("Rubble");
        });
        Host.Frame();
        // 60 damage on a 50 shield leaves the shield at -10. The next 60 leaves health at 40, a
        // fill of 0.4.
        wall.TakeDamage(60);
        Assert.Equal(-10f, wall.baseShield);
        wall.TakeDamage(60);
        Host.Frame();
        Assert.Equal(0.4f, wall.healthBar.fillAmount, 3);
        // The third hit destroys the wall and leaves one Rubble clone, which is gone within 1 s.
        wall.TakeDamage(60);
        Host.Frame();
        Assert.True(wall == null);
        Assert.Equal(1, Found("Rubble(Clone)"));
        Host.Run(1f);
        Assert.Equal(0, Found("Rubble(Clone)"));
    }

    [Theory]
    [InlineData(false, 100f)]
    [InlineData(true, 37.037f)]
    public void TankArmourTechDividesTheDamage(bool armourBought, float lost)
    {
        Persistent(armourBought ? new[] { "TanksArmormk1" } : new string[0]);
        DamageableObject tank = Building(0f, d => { d.isUnit = true; d.UnitName = "Tank"; d.startHealth = 1000; });
        Host.Frame();
        tank.TakeDamage(100);
        Host.Frame();
        // With TanksArmormk1 the 100 damage shrinks to 100 / 2.7, about 37.037. The bar reads
        // 0.962963 instead of 0.9.
        Assert.Equal(1f - lost / 1000f, tank.healthBar.fillAmount, 4);
    }

    [Theory]
    [InlineData(true, false, false, 5f, "Die")]
    [InlineData(true, true, false, 12f, "Die")]
    [InlineData(true, true, true, 9f, "Death")]
    public void AnimatedDeathPathsRemoveTheObjectAfterTheirWaits(bool animation, bool audio, bool vfx, float removedAfter, string trigger)
    {
        DamageableObject unit = Building(0f, d =>
        {
            d.hasAnimation = animation;
            d.hasAudio = audio;
            d.hasVFX = vfx;
            d.AnimationDeathName = "Die";
            d.DeathSound = new[] { new AudioClip() };
            d.ArraySize = 1;
            d.DamageEffect = Host.Prefab("Blast");
        });
        Host.Frame();
        // On death the collider becomes a trigger, and the death sound plays only when hasAudio is
        // set.
        unit.TakeDamage(1000);
        Assert.True(unit.rigi.isTrigger);
        Assert.Equal(audio, unit.GetComponent<AudioSource>().isPlaying);
        // At 4.1 s a Blast clone exists only on the vfx path. Host.Run(removedAfter - 4.2f) brings
        // the time to removedAfter - 0.1, when the object still exists. 0.2 s later it is gone.
        Host.Run(4.1f);
        Assert.Equal(vfx ? 1 : 0, Found("Blast(Clone)"));
        Host.Run(removedAfter - 4.2f);
        Assert.False(unit == null);
        Assert.Equal(trigger, unit.GetComponent<Animator>().lastTrigger);
        Host.Run(0.2f);
        Assert.True(unit == null);
    }

    [Fact]
    public void ObjectWithoutDeathEffectsIsRemovedAtOnce()
    {
        DamageableObject wall = Building(0f);
        Host.Frame();
        wall.TakeDamage(1000);
        Host.Frame();
        Assert.True(wall == null);
    }

    [Fact]
    public void FlyerHitsADefenceWhileOverlappingItAndStopsOnceItLeaves()
    {
        Persistent();
        DamageableObject wall = Building(0f, d => d.startHealth = 1000);
        // At 0.5 the bat's 1-unit collider overlaps the wall's. The wall's fill of 0.95 after 1.05
        // s means five hits of 10.
        EnemyAI bat = Object.Instantiate(EnemyPrefab("Bat", e =>
        {
            e.isFlyerUnit = true; e.startSpeedmin = e.startSpeedmax = 0; e.meleeDamage = 10;
            e.AnimationFireIn = e.AnimationFireOut = 0.1f;
        }), new Vector3(0.5f, 0, 0), Quaternion.identity).GetComponent<EnemyAI>();
        Host.Run(1.05f);
        Assert.Equal(0.95f, wall.healthBar.fillAmount, 2);
        bat.transform.position = new Vector3(10, 0, 0);
        Host.Run(1f);
        // After the bat leaves, the bar may drop by at most two more hits, to no lower than 0.93.
        Assert.InRange(wall.healthBar.fillAmount, 0.93f, 0.95f);
    }

    [Fact]
    public void ShieldRegeneratesEachStepUpToItsMaximum()
    {
        DamageableObject wall = Building(0f, d => { d.HasShield = true; d.startShield = 100; d.baseShieldRegen = 2; d.baseShieldMax = 110; });
        Host.Frame();
        Host.Run(0.06f);
        // Regeneration of 2 per step has raised the shield from 100 to 108 by now. After another
        // second it is held at the 110 maximum.
        Assert.Equal(106f + 2f, wall.baseShield);
        Host.Run(1f);
        Assert.Equal(110f, wall.baseShield);
    }
}
