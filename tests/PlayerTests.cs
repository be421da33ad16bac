/*
 * Tests the player's gun, the support tank and the drone in a fresh scene from the Scene base
 * class. Each test calls Stage first, then builds the gun, targets or tank on top of it. Targets
 * are Grunt enemies with 10000 health and no speed on layer 8, so lost health reads as a count of
 * 50-point shots. Time and input move only through Host.Frame, Host.Run and the simulated mouse
 * and keys.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : Scene
{
    Camera cam;
    GameMaster gm;

    /// <summary>
    /// The tech names become TechUnlocks.json keys set to 1 before the persistent objects wake. The
    /// order of the sound names fixes their indexes: sounds[1] is ReloadingPlayer and sounds[2] is
    /// TankFire.
    /// </summary>
    void Stage(params string[] tech)
    {
        cam = MainCamera();
        Persistent(tech);
        Audio("SniperShoot", "ReloadingPlayer", "TankFire");
        var gmObject = new GameObject("GM") { tag = "GM" };
        gmObject.AddComponent<CameraShake>();
        // GameMaster is built on the object that already carries CameraShake, so that component is
        // there when GameMaster wakes.
        gm = Build<GameMaster>(null, gmObject);
    }

    Weapon Gun()
    {
        var player = new GameObject("Player");
        player.AddComponent<Animator>();
        player.AddComponent<ArmRotation>();
        // The mask 1 << 8 (256) selects only layer 8, the layer that Target puts enemies on.
        return Build<Weapon>(w => w.whatToHit = 1 << 8, player);
    }

    EnemyAI Target(float x, float y = 0f)
    {
        // Setting startSpeedmin and startSpeedmax to 0 keeps the enemy at x, so hits land where
        // the test aims.
        EnemyAI enemy = Object.Instantiate(EnemyPrefab("Grunt", e => { e.startHealth = 10000; e.startSpeedmin = e.startSpeedmax = 0; }),
            new Vector3(x, y, 0), Quaternion.identity).GetComponent<EnemyAI>();
        enemy.gameObject.layer = 8;
        return enemy;
    }

    [Fact]
    public void ClickFiresTheGunAtTheMouseWithOdinsDamageAndShakesTheCamera()
    {
        Stage();
        Weapon gun = Gun();
        EnemyAI enemy = Target(5f), shielded = Target(-5f);
        // Layer 0 is outside the gun's mask, so the click at -5 must leave this enemy untouched
        // (checked after the second click).
        shielded.gameObject.layer = 0;
        Host.Frame();
        Assert.Equal(50f, gun.OdinDamage);
        Assert.Equal(15f, gun.OdinMaxAmmo);

        Host.Click(5, 0);
        Host.Frame();
        Assert.Equal(9950f, enemy.health);
        Assert.NotEqual(new Vector3(0, 0, -10), cam.transform.position);
        // One shot out of 15 rounds leaves the reload bar at 14/15, about 0.9333.
        Assert.Equal(14f / 15f, gun.reloadingBar.fillAmount, 4);
        Assert.Equal(0f, gun.transform.rotation.z, 3);
        // The shake is over within 0.2 s, and the camera is back at its start.
        Host.Run(0.2f);
        Assert.Equal(new Vector3(0, 0, -10), cam.transform.position);

        Host.Click(-5, 0);
        Host.Frame();
        Assert.Equal(10000f, shielded.health);
        // Aiming at (-5, 0) turns the gun's right vector to point along -x.
        Assert.Equal(-1f, (gun.transform.rotation * Vector3.right).x, 3);
    }

    /// <summary>
    /// With fireRate 0, holding fire for 1 s gives one shot. With fireRate 4 it gives 4 or 5 shots.
    /// The half-second after release lets the last shot land.
    /// </summary>
    [Theory]
    [InlineData(0f, 1, 1)]
    [InlineData(4f, 4, 5)]
    public void HeldFire1RepeatsOnlyWithAFireRate(float fireRate, int fewest, int most)
    {
        Stage();
        SetOdin("FireRate", fireRate);
        Weapon gun = Gun();
        EnemyAI enemy = Target(5f);
        Host.Frame();
        Host.MoveMouse(5, 0);
        Host.HoldFire1(true);
        Host.Run(1f);
        Host.HoldFire1(false);
        Host.Run(0.5f);
        Assert.InRange((10000f - enemy.health) / 50f, fewest, most);
    }

    /// <summary>
    /// Changes one public field of the first ListaMechsStats entry in this test's copy of
    /// MechsStats.json, then reloads userData so the new value is used. The tests call it before
    /// Gun is built.
    /// </summary>
    void SetOdin(string stat, float value)
    {
        var mechs = JsonUtility.FromJson<ListMechStats>(Save("MechsStats.json"));
        typeof(MechStats).GetField(stat).SetValue(mechs.ListaMechsStats[0], value);
        Save("MechsStats.json", JsonUtility.ToJson(mechs));
        userData.Instance.ReloadMechStats();
    }

    [Fact]
    public void GunReloadsWhenEmptyOnRAndOnItsButtonAndIgnoresFireMeanwhile()
    {
        Stage();
        SetOdin("MaxAmmo", 2);
        Weapon gun = Gun();
        EnemyAI enemy = Target(5f);
        Host.Frame();
        void Fire() { Host.Click(5, 0); Host.Frame(); }
        // With MaxAmmo 2, the first two clicks take 100 health. The third click, after an extra
        // frame, does nothing and starts the reload sound.
        Fire(); Fire(); Host.Frame(); Fire();
        Assert.Equal(9900f, enemy.health);
        Assert.True(AudioManager.instance.sounds[1].source.isPlaying);
        Host.Run(3f);
        Fire();
        Assert.Equal(9850f, enemy.health);

        // R starts a reload even with one round left, and the click during it is ignored.
        Host.PressKey(KeyCode.R);
        Host.Frame();
        Fire();
        Assert.Equal(9850f, enemy.health);
        Host.Run(3f);
        Fire();
        Fire();
        Assert.Equal(9750f, enemy.health);

        // Waiting 3.1 s first means the ignored click comes from the reload that ReloadButton
        // starts.
        Host.Run(3.1f);
        gun.ReloadButton();
        Fire();
        Assert.Equal(9750f, enemy.health);
    }

    [Fact]
    public void DeployMenuTurnsTheGunAndArmOffAndGameOverStopsIt()
    {
        Stage();
        Weapon gun = Gun();
        Host.Frame();
        gm.ToggleDeployMenu();
        Assert.True(gun.enabled);
        gm.ToggleDeployMenu();
        Assert.False(gun.enabled);
        Assert.False(gun.GetComponent<ArmRotation>().enabled);
        gm.ToggleDeployMenu();
        Assert.True(gun.enabled);
        Assert.True(gun.GetComponent<ArmRotation>().enabled);
        // Setting GameIsOver disables the gun on the next frame.
        GameManager.GameIsOver = true;
        Host.Frame();
        Assert.False(gun.enabled);
    }

    TankAi Tank(float x, System.Action<TankAi> setup)
    {
        GameObject impact = Host.Prefab("Impact");
        GameObject shell = Host.Prefab("Shell");
        shell.AddComponent<Bullet>().impactEffect = impact;
        // The pool holds two Shell and two Impact objects and may grow. Each shell's Bullet uses
        // the pooled Impact as its impact effect.
        Build<ObjectPooler>(p => p.itemsToPool = new System.Collections.Generic.List<ObjectPoolItem>
        {
            new ObjectPoolItem { objectToPool = shell, amountToPool = 2, shouldExpand = true },
            new ObjectPoolItem { objectToPool = impact, amountToPool = 2, shouldExpand = true },
        });
        var tank = new GameObject("Tank");
        tank.transform.position = new Vector3(x, 0, 0);
        tank.AddComponent<Rigidbody2D>();
        new GameObject("Body").transform.parent = tank.transform;
        tank.transform.GetChild(0).gameObject.AddComponent<Animator>();
        // timeInactive defaults to 4 s, and setup may override it.
        return Build<TankAi>(t => { t.bulletPrefab = shell; t.timeInactive = 4f; setup?.Invoke(t); }, tank);
    }

    [Fact]
    public void TankTargetsTheNearestEnemyInRangeFiresSeekingBulletsAndLeavesAfterItsTime()
    {
        Stage();
        EnemyAI near = Target(6f), far = Target(9f), outOfRange = Target(-30f);
        TankAi tank = Tank(0f, t => { t.fireRate = 2f; t.maxAmmo = 10; t.timeInactive = 6f; t.defaultSpeed = 0f; });
        // With fireRate 2, no hit lands by 2.9 s. By 4.2 s the nearest enemy, at 6, has taken
        // three hits. The one at 9 and the one at -30 are untouched.
        Host.Run(2.9f);
        Assert.Equal(10000f, near.health);
        Host.Run(1.3f);
        Assert.Equal(10000f - 3 * 50, near.health);
        Assert.Equal(10000f, far.health);
        Assert.Equal(10000f, outOfRange.health);
        Assert.True(tank.transform.position.x < 0f);
        Assert.True(AudioManager.instance.sounds[2].source.isPlaying);
        // timeInactive 6 keeps the tank at 5.8 s and removes it by 6.1 s.
        Host.Run(1.6f);
        Assert.False(tank == null);
        Host.Run(0.3f);
        Assert.True(tank == null);
    }

    [Fact]
    public void LaserTankBurnsItsTargetAndDrawsTheBeam()
    {
        Stage();
        EnemyAI enemy = Target(5f);
        TankAi tank = Tank(0f, t => { t.useLaser = true; t.maxAmmo = 10; t.defaultSpeed = 0; t.timeInactive = 10f; });
        Host.Run(4.04f);
        // After 4.04 s the laser has burned between 28 and 32 health. The beam ends at the enemy.
        Assert.InRange(enemy.health, 10000f - 32f, 10000f - 28f);
        Assert.True(tank.lineRenderer.enabled);
        Assert.True(tank.impactEffect.isPlaying);
        Assert.Equal(enemy.transform.position, tank.lineRenderer.GetPosition(1));
        enemy.gameObject.SetActive(false);
        Host.Run(0.3f);
        Assert.False(tank.lineRenderer.enabled);

        // The boss is tagged Enemy so the tank picks it up once the first target is inactive.
        Boss1 boss = Boss(5f, b => b.startSpeed = 0f);
        boss.gameObject.tag = "Enemy";
        Host.Run(4f);
        Assert.True(tank.lineRenderer.enabled);
        Assert.InRange(boss.heathbar.fillAmount, 0.92f, 0.96f);
    }

    [Fact]
    public void BulletWhoseTargetIsGoneExplodesOnceAndReturnsToThePool()
    {
        Stage();
        EnemyAI nearby = Target(0.5f);
        nearby.tag = "Enemy";
        // Range 0 keeps the tank from targeting anything, so only the hand-fired shell acts.
        TankAi tank = Tank(-20f, t => t.range = 0f);
        Host.Frame();
        GameObject shellObject = ObjectPooler.SharedInstance.GetPooledObject("Shell");
        shellObject.SetActive(true);
        Bullet shell = shellObject.GetComponent<Bullet>();
        shell.ExplosionRadius = 2f;
        var gone = new GameObject("Gone");
        // The seek target is destroyed at once. Within 0.1 s the shell's 2-unit blast hits the
        // enemy at 0.5 exactly once, and the shell goes back to the pool.
        shell.seek(gone.transform);
        Object.Destroy(gone);
        Host.Run(0.1f);
        Assert.Equal(10000f - 50f, nearby.health);
        Assert.False(shellObject.activeSelf);
    }

    [Theory]
    [InlineData(false, 20f)]
    [InlineData(true, 40f)]
    public void DroneLasersTheNearestEnemyBulletReloadsAndLivesByItsBattery(bool battery, float life)
    {
        // The battery tech lengthens the drone's life from 20 s to 40 s.
        Stage(battery ? new[] { "DronesBatterymk1" } : new string[0]);
        var shell = new GameObject("Shell") { tag = "EnemyBullet" };
        shell.transform.position = new Vector3(3, 0, 0);
        EnemyBullet2 bullet = Build<EnemyBullet2>(b => { b.speed = 0; b.health = 20; }, shell);
        ShootDownBullets drone = Build<ShootDownBullets>(d => { d.useLaser = true; d.maxAmmo = 10; d.reloadTime = 1f; });
        Host.Run(0.1f);
        Assert.True(drone.lineRenderer.enabled);
        Assert.Equal(shell.transform.position, drone.lineRenderer.GetPosition(1));
        Host.Run(0.5f);
        Assert.False(drone.lineRenderer.enabled);
        // After 0.6 s in all, the beam is off and the bullet has lost 10 per second for 0.6 s,
        // leaving 14.
        Assert.Equal(20f - 10 * 0.6f, bullet.health, 3);
        Host.Run(1f);
        Assert.True(bullet.health < 14f);
        Host.Run(4f);
        Assert.False(shell.activeSelf);
        // The drone is still there at life - 0.5 s and gone by life + 0.1 s. For example, with
        // life 20 that is 19.5 s and 20.1 s.
        Host.Run(life - 6.1f);
        Assert.False(drone == null);
        Host.Run(0.6f);
        Assert.True(drone == null);
    }
}
