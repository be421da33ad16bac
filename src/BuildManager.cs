/*
 * Singleton that holds the current build selection: either a node on the map, shown through
 * nodeUI, or a turret blueprint waiting to be built. Choosing one always clears the other.
 */
using UnityEngine;

public class BuildManager : MonoBehaviour
{
    public static BuildManager instance;

    private Node selectedNode;

    public NodeUI nodeUI;

    public GameObject SlowTurretPrefab;
    public GameObject LaserTurretPrefab;
    public GameObject DamageTurretPrefab;
    public GameObject AATurretPrefab;

    TurretBlueprint turretToBuild;

    void Awake()
    {
        // A second instance only logs a message and then replaces the static reference.
        if(instance != null)
        {
            Debug.Log("Mas de un BuildManager en la escena");
        }
        instance = this;
    }

    public bool CanBuild { get { return turretToBuild != null; } }
    /// <summary>
    /// This reads turretToBuild.cost, so CanBuild must be true before it is checked.
    /// </summary>
    public bool HasMoney { get { return PlayerStats.Money >= turretToBuild.cost; } }

    public void selectNode(Node node)
    {
        // Selecting the already-selected node again toggles it off.
        if(selectedNode == node)
        {
            DeselectNode();
            return;
        }

            selectedNode = node;
            turretToBuild = null;

        nodeUI.setTarget(node);
         
    }

    public void SelectTurretToBuild(TurretBlueprint turret)
    {
        turretToBuild = turret;
        DeselectNode();
    }

    public void DeselectNode()
    {
        selectedNode = null;
        nodeUI.Hide();
    }

    public TurretBlueprint GetTurretToBuild()
    {
        return turretToBuild;
    }
}
