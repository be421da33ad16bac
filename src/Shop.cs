/*
 * Turret selection buttons: Start caches BuildManager.instance, and each Select method passes its
 * TurretBlueprint to SelectTurretToBuild and logs the choice.
 */
using UnityEngine;

public class Shop : MonoBehaviour
{
    public TurretBlueprint SlowTurret;
    public TurretBlueprint LaserTurret;
    public TurretBlueprint DamageTurret;
    public TurretBlueprint AATurretPrefab;

    BuildManager buildManager;

    void Start()
    {
        // Select calls rely on Start having run after BuildManager.instance was set.
        buildManager = BuildManager.instance;
    }

    public void SelectSlowTurret()
    {
        buildManager.SelectTurretToBuild(SlowTurret);
        Debug.Log("Slow Turret Seleccionada");
    }

    public void SelectLaserTurret()
    {
        buildManager.SelectTurretToBuild(LaserTurret);
        Debug.Log("Laser turret seleccionada");
    }

    public void SelectDamageTurret()
    {
        buildManager.SelectTurretToBuild(DamageTurret);
        Debug.Log("Damage turret seleccionada");
    }

    public void SelectAATurret()
    {
        buildManager.SelectTurretToBuild(AATurretPrefab);
        Debug.Log("AA turret seleccionada");
    }
}
