using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleTests : Scene
{
    Shop shop;

    void Economy(float money)
    {
        MainCamera();
        Build<PlayerStats>(p => p.StartMoney = money);
        NodeUI nodeUI = Build<NodeUI>();
        Build<BuildManager>(b => b.nodeUI = nodeUI);
        shop = Build<Shop>(s => s.DamageTurret = new TurretBlueprint
        {
            prefab = Prefab("Wall"), cost = 100,
            upgradedPrefab = Prefab("Wall mk2"), upgradeCost = 60,
            upgradedPrefab2 = Prefab("Wall mk3"), upgradeCost2 = 80,
        });
    }

    static Node NewNode(float x, float y)
    {
        var go = new GameObject("Node");
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<SpriteRenderer>();
        BoxCollider2D trigger = Collider(go, true), solid = Collider(go, false);
        return Build<Node>(n => { n.TriggerCollider = trigger; n.Collider = solid; }, go);
    }

    [Fact]
    public void A1_ClickedNodeBuildsTheChosenTurretWhenMoneyAllows()
    {
        Economy(150);
        Node node = NewNode(3, 2), other = NewNode(6, 2);
        Host.Frame();

        shop.SelectDamageTurret();
        Host.Click(3, 2);
        Host.Frame();
        Assert.Equal(50, PlayerStats.Money);
        Assert.Equal("Wall(Clone)", node.turret.name);
        Assert.Equal(new Vector3(3, 2, 0), node.turret.transform.position);

        shop.SelectDamageTurret();
        Host.Click(6, 2);
        Host.Frame();
        Assert.Equal(50, PlayerStats.Money);
        Assert.Null(other.turret);
        Assert.True(other.notMonetSound.isPlaying);
    }
}
