/*
 * Shows a panel over the selected node with its upgrade price and sell value, and forwards the
 * Upgrade and Sell buttons to that node.
 */
using UnityEngine;
using UnityEngine.UI;

public class NodeUI : MonoBehaviour
{
    public GameObject ui;
    public GameObject Nodes;
    public Text upgradeCost;
    public Text sellAmount;
    public Button upgradeButton;
    private Node target;

    private void Awake()
    {
    }
    public void setTarget(Node _target)
    {
        target = _target;
        transform.position = target.GetBuildPosition();

        // Picks the price by tier: with no upgrade it shows upgradeCost, after one it shows
        // upgradeCost2, and after the second it disables the button and shows MAX OUT; the node
        // must have a blueprint, since its values are read here.
        if (target.isUpgraded2 == false)
        {
            if (target.isUpgraded == false)
            {
                upgradeCost.text = "$" + target.turretBlueprint.upgradeCost;
                upgradeButton.interactable = true;
            }
            if (target.isUpgraded)
            {
                upgradeCost.text = "$" + target.turretBlueprint.upgradeCost2;
                upgradeButton.interactable = true;
            }
        }
        else
        {
            upgradeCost.text = "MAX OUT";
            upgradeButton.interactable = false;
        }



        sellAmount.text = "$" + target.turretBlueprint.GetSellAmount();
        ui.SetActive(true);
    }
    public void Hide()
    {
        ui.SetActive(false);
    }
    public void Upgrade()
    {
        target.UpgradeTurret();
        // Deselects the node after each action; the panel texts are rebuilt only by the next
        // setTarget.
        BuildManager.instance.DeselectNode();

    }
    public void Sell()
    {
        target.SellTurret();
        
        // Re-enables the button in case the sold turret had reached MAX OUT.
        upgradeButton.interactable = true;
        BuildManager.instance.DeselectNode();
    }

    public void ToogleNodes()
    {
        // Flips the node group's active state on each call.
        Nodes.SetActive(!Nodes.activeSelf);
    }

    public void OffNodes()
    {
        Nodes.SetActive(false);
    }


    

}
