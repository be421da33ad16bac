/*
 * Tests the game's ability scripts by building each one in a simulated scene, advancing time
 * through Host and checking cooldown buttons, spawned shots and damage. Shots come from host-made
 * prefabs tagged "Shot", and Count finds their clones by name; Projectile, Rocket and Enemy add
 * the parts each ability or target needs. Most tests follow one order: save the tech with
 * Persistent, build the ability, run one frame, then press, click or call the ability and advance
 * time with Host.Run before asserting.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AbilityTests : Scene
{
    /// <summary>
    /// Counts objects tagged Shot whose name is the prefab name plus the "(Clone)" suffix that
    /// Instantiate adds, so the prefab itself, named without it, is never counted.
    /// </summary>
    static int Count(string name) => GameObject.FindGameObjectsWithTag("Shot").Count(g => g.name == name + "(Clone)");

    /// <summary>
    /// Tags the host-made prefab Shot so that Count and the tag lookups in the tests find its
    /// clones.
    /// </summary>
    static GameObject Shot(string name)
    {
        GameObject prefab = Host.Prefab(name);
        prefab.tag = "Shot";
        return prefab;
    }

    /// <summary>
    /// Returns the body rather than the object because the abilities' projectile fields take a
    /// Rigidbody2D.
    /// </summary>
    static Rigidbody2D Projectile(string name) => Shot(name).AddComponent<Rigidbody2D>();

    /// <summary>
    /// Each row pairs the tech names saved before the build with the volley they should give: 3
    /// missiles with none, 5 with mk1, 8 with both.
    /// </summary>
    [Theory]
    [InlineData(3)]
    [InlineData(5, "Misilesmk1")]
    [InlineData(8, "Misilesmk1", "Misilesmk2")]
    public void MissileVolleyFiresItsTechCountAfterHalfASecondAndCoolsDownToReady(int missiles, params string[] tech)
    {
        Persistent(tech);
        AbilityMisille ability = Build<AbilityMisille>(a => { a.projectile = Projectile("Missile"); a.fireRate = 0.1f; });
        Host.Frame();
        Assert.False(ability.Ability1.interactable);
        Host.Run(3f);
        Assert.True(ability.Ability1.interactable);
        Assert.Equal("Ready", ability.coolDownTextDisplay.text);

        ability.shootAbilityMisille();
        Assert.True(ability.AbilityMouse.activeSelf);
        // The volley waits half a second, so none is out at 0.4 s; 0.2 s more passes that point,
        // and at fireRate 0.1 the nth missile leaves by 0.5 + 0.1 × (n − 1), so for 8 missiles 0.6
        // + 0.8 s leaves 0.1 s to spare.
        Host.Run(0.4f);
        Assert.Equal(0, Count("Missile"));
        Assert.False(ability.Ability1.interactable);
        Host.Run(0.2f + 0.1f * missiles);
        Assert.Equal(missiles, Count("Missile"));
        Assert.True(GameObject.Find("Missile(Clone)").GetComponent<Rigidbody2D>().velocity.x > 0);
        // About 1.2 s after the last missile the aim marker is expected off again.
        Host.Run(1.2f);
        Assert.False(ability.AbilityMouse.activeSelf);
    }

    /// <summary>
    /// An enemy with 1000 health and a zero speed range, so damage reads as plain subtraction from
    /// 1000.
    /// </summary>
    EnemyAI Enemy(float x, float y)
    {
        EnemyAI enemy = Object.Instantiate(EnemyPrefab("Grunt", e => { e.startHealth = 1000; e.startSpeedmin = e.startSpeedmax = 0; }),
            new Vector3(x, y, 0), Quaternion.identity).GetComponent<EnemyAI>();
        return enemy;
    }

    /// <summary>
    /// Speed 20 and a "Boom" impact prefab, so explosions can be counted by name.
    /// </summary>
    static GameObject Rocket(string name)
    {
        GameObject prefab = Shot(name);
        rocket r = prefab.AddComponent<rocket>();
        r.speed = 20f;
        r.impactEffect = Host.Prefab("Boom");
        return prefab;
    }

    [Fact]
    public void ClickToMoveAimsOnTheNextClickAndItsRocketsExplodeThere()
    {
        MainCamera();
        Persistent();
        Audio();
        // The bystander sits 12 units from the target at the mirrored position and must keep all
        // its health, so the blast may reach only the clicked spot.
        EnemyAI target = Enemy(6, 1), bystander = Enemy(-6, 1);
        ClickToMove ability = Build<ClickToMove>(c => c.rocketPrefab = Rocket("Rocket"));
        Host.Frame();
        ability.Shoot();
        Assert.True(ability.AbilityMouseFollow.activeSelf);
        // The click is given in world units; after one frame the aim marker stands exactly at (6,
        // 1, 0).
        Host.Click(6, 1);
        Host.Frame();
        Assert.False(ability.AbilityMouseFollow.activeSelf);
        Assert.Equal(new Vector3(6, 1, 0), ability.AbilityMouse.transform.position);
        Host.Run(0.7f);
        Assert.Equal(1, Count("Rocket"));
        // Health goes 1000, then 950 by 1.2 s, then 900 by 2.2 s, so each timed step adds one hit
        // of 50.
        Assert.Equal(1000f, target.health);
        Host.Run(0.5f);
        Assert.Equal(950f, target.health);
        Assert.Equal(1, Found("Boom(Clone)"));
        Host.Run(1f);
        Assert.Equal(900f, target.health);
        Assert.Equal(1000f, bystander.health);
        Assert.Equal(0, Count("Rocket"));
        Assert.False(ability.AbilityMouse.activeSelf);
        // After 2.5 more seconds the Boom clone is expected gone.
        Host.Run(2.5f);
        Assert.Equal(0, Found("Boom(Clone)"));
    }

    /// <summary>
    /// With mk1 alone the ray fires 7 "Ice" shots; with mk2 as well it fires 13 of the "Deep ice"
    /// prefab instead.
    /// </summary>
    [Theory]
    [InlineData(7, "Ice", "FrozenRaymk1")]
    [InlineData(13, "Deep ice", "FrozenRaymk1", "FrozenRaymk2")]
    public void FrozenRayFiresMoreShotsWithItsTech(int shots, string prefab, params string[] tech)
    {
        MainCamera();
        Persistent(tech);
        FrozenAbility ability = Build<FrozenAbility>(f =>
        {
            f.FrozenPrefab = Shot("Ice");
            f.FrozenPrefabTimeMk1 = Shot("Deep ice");
            f.fireRate = 0.1f;
        });
        Host.Frame();
        ability.Shoot();
        Host.Click(4, 0);
        Host.Frame();
        // Half a second plus one fireRate per shot gives the whole burst time to come out.
        Host.Run(0.5f + 0.1f * shots);
        Assert.Equal(shots, Count(prefab));
        // All shots must be of the expected prefab: no other Shot-tagged clone exists.
        Assert.Equal(shots, GameObject.FindGameObjectsWithTag("Shot").Length);
    }

    [Fact]
    public void RechargeTechMakesClickToMoveAndTheFrozenRayReadyAtOnce()
    {
        Persistent("AbilitesRechargeTimeMk2");
        ClickToMove rockets = Build<ClickToMove>();
        FrozenAbility frozen = Build<FrozenAbility>();
        // With the mk2 recharge tech both abilities must be ready within 0.04 s, with no cooldown
        // wait.
        Host.Run(0.04f);
        Assert.True(rockets.Ability1.interactable);
        Assert.Equal("Ready", rockets.coolDownTextDisplay.text);
        Assert.True(frozen.Ability1.interactable);
    }

    [Fact]
    public void FlameWallLightsHalfASecondAfterThePressForFiveSeconds()
    {
        Flametrowerwall wall = Build<Flametrowerwall>();
        Host.Frame();
        Assert.False(wall.Flametrower1.activeSelf);
        // Before the press the button says "FlameOn!" only after about five seconds.
        Host.Run(5.1f);
        Assert.Equal("FlameOn!", wall.coolDownTextDisplay.text);
        Assert.True(wall.Ability1.interactable);
        wall.flameAbility();
        // After the press, the walls are off at 0.4 s and all on at 0.6 s, on at 5.4 s and off at
        // 5.6 s, so they light at 0.5 s and burn for five seconds.
        Host.Run(0.4f);
        Assert.False(wall.Flametrower4.activeSelf);
        Assert.False(wall.Ability1.interactable);
        Host.Run(0.2f);
        Assert.True(new[] { wall.Flametrower1, wall.Flametrower2, wall.Flametrower3, wall.Flametrower4 }.All(f => f.activeSelf));
        Host.Run(4.8f);
        Assert.True(wall.Flametrower1.activeSelf);
        Host.Run(0.2f);
        Assert.False(wall.Flametrower1.activeSelf);
    }

    /// <summary>
    /// The cooldown is five seconds: "5" on the first frame, still off at 4.9 s, on at 5.1 s.
    /// </summary>
    [Fact]
    public void CooldownButtonStaysOffForItsCooldownAfterStartAndAfterEachPress()
    {
        AbilityButtoCoolDown button = Build<AbilityButtoCoolDown>();
        Host.Frame();
        Assert.False(button.Ability1.interactable);
        Assert.Equal("5", button.coolDownTextDisplay.text);
        Host.Run(4.9f);
        Assert.False(button.Ability1.interactable);
        Host.Run(0.2f);
        Assert.True(button.Ability1.interactable);
        button.AbilityPress();
        Assert.False(button.Ability1.interactable);
        Host.Run(2.5f);
        Assert.False(button.Ability1.interactable);
        // At 2.5 of 5 seconds the mask is expected half filled, compared to one decimal place.
        Assert.Equal(0.5f, button.buttoMask.fillAmount, 1);
        Host.Run(2.6f);
        Assert.True(button.Ability1.interactable);
    }

    [Fact]
    public void ProjectileAbilityFiresABurstOnFire1AndReloadsWhenEmpty()
    {
        // A magazine of 3, a shot every 0.1 s and a one-second reload.
        ProyectileAbility ability = Build<ProyectileAbility>(p => { p.projectile = Projectile("Bolt"); p.maxAmmo = 3; p.fireRate = 0.1f; p.reloadTime = 1f; });
        Host.Frame();
        Host.PressButton("Fire1");
        Host.Run(0.06f);
        // Two presses 0.06 s apart still give only three bolts in all, the magazine's size.
        Host.PressButton("Fire1");
        Host.Run(0.5f);
        Assert.Equal(3, Count("Bolt"));
        Assert.True(GameObject.Find("Bolt(Clone)").GetComponent<Rigidbody2D>().velocity.x > 0);
        // A press during the reload fires nothing; one after the 1.1 s that have passed by then
        // fires three more, six in all.
        Host.PressButton("Fire1");
        Host.Run(0.5f);
        Assert.Equal(3, Count("Bolt"));
        Host.Run(0.6f);
        Host.PressButton("Fire1");
        Host.Run(0.5f);
        Assert.Equal(6, Count("Bolt"));
    }

    [Fact]
    public void DropBombDropsItsBombAtFirePointOnFire1()
    {
        MainCamera();
        AbilityDropBomb ability = Build<AbilityDropBomb>(a => a.bulletPrefab = Shot("Bomb"));
        ability.firePoint.position = new Vector3(2, 3, 0);
        Host.Frame();
        // Before any click the call spawns nothing.
        ability.BOMBB();
        Assert.Equal(0, Count("Bomb"));
        Host.Click(7, 7);
        Host.Frame();
        ability.BOMBB();
        Assert.Equal(new Vector2(7, 7), ability.mousePosition);
        GameObject bomb = GameObject.FindGameObjectsWithTag("Shot").Single();
        // The click is kept as mousePosition, yet the bomb appears at firePoint, not at the
        // clicked point.
        Assert.Equal(new Vector3(2, 3, 0), bomb.transform.position);
    }

    [Fact]
    public void ShootFiresAlongItsRightWithTheShootersVelocityAdded()
    {
        var shooter = new GameObject("Shooter");
        // Turned 90° about z, the right axis points along +y, so a shot speed of 5 along it plus
        // the shooter's (1, 0) gives the expected (1, 5).
        shooter.transform.rotation = Quaternion.Euler(0, 0, 90);
        shooter.AddComponent<Rigidbody2D>().velocity = new Vector2(1, 0);
        Build<Shoot>(s => s.projectile = Projectile("Pellet"), shooter);
        Host.Frame();
        Host.PressButton("Fire1");
        Host.Frame();
        Rigidbody2D pellet = GameObject.FindGameObjectsWithTag("Shot").Single().GetComponent<Rigidbody2D>();
        Assert.Equal(1f, pellet.velocity.x, 4);
        Assert.Equal(5f, pellet.velocity.y, 4);
    }

    [Fact]
    public void MissileHomesOnItsTargetAndRemovesItselfWhenTheTargetIsGone()
    {
        Persistent();
        Audio();
        EnemyAI target = Enemy(5, 0);
        Misille Missile(float y)
        {
            GameObject prefab = Shot("Missile");
            prefab.AddComponent<Misille>().impactEffect = Host.Prefab("Flash");
            Misille m = Object.Instantiate(prefab, new Vector3(0, y, 0), Quaternion.identity).GetComponent<Misille>();
            m.seek(target.transform);
            return m;
        }
        // A missile started on the target's own position hits within 0.1 s, taking 50 health and
        // leaving one Flash.
        Misille homing = Missile(0f);
        Host.Run(0.1f);
        // Compared with == rather than Assert.Null because a destroyed engine object equals null
        // only through the engine's overloaded == operator.
        Assert.True(homing == null);
        Assert.Equal(950f, target.health);
        Assert.Equal(1, Found("Flash(Clone)"));

        Misille lost = Missile(3f);
        // The target is deactivated as well as destroyed, since Destroy itself takes effect only
        // later in the frame.
        target.gameObject.SetActive(false);
        Object.Destroy(target.gameObject);
        Host.Run(0.1f);
        Assert.True(lost == null);
    }
}
