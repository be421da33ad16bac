/*
 * Represents one build tile: clicking an empty tile buys the turret currently chosen in
 * BuildManager, and clicking a tile that has a turret hands it to BuildManager for selection.
 * Money comes from the static PlayerStats.Money and is checked before every build or upgrade. A
 * build disables the tile's colliders and shows an incoming sprite for one second while a drop pod
 * effect plays. Upgrades replace the turret object with the blueprint's upgraded prefabs over two
 * tiers, tracked by isUpgraded and isUpgraded2, and selling refunds the turret and clears both.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Node : MonoBehaviour
{
    private BuildManager buildManager;
    public GameObject DropPod;
    public GameObject hoverSprite;
    public GameObject IncomingSprite;
    public GameObject notMoneySprite;
    public AudioSource notMonetSound;
    public Collider2D TriggerCollider;
    public Collider2D Collider;

    /// <summary>
    /// Last position the hover sprites were moved to; set only on mouse enter.
    /// </summary>
    private Vector3 currentSpritePosition;

    /// <summary>
    /// turret and turretBlueprint are set together by BuildTurret and read by NodeUI and by the
    /// upgrade and sell methods.
    /// </summary>
    [HideInInspector]
    public GameObject turret;
    [HideInInspector]
    public TurretBlueprint turretBlueprint;
    /// <summary>
    /// Tier flags: isUpgraded is set after the first upgrade and isUpgraded2 after the second;
    /// NodeUI reads them to choose the price it shows.
    /// </summary>
    [HideInInspector]
    public bool isUpgraded = false;
    [HideInInspector]
    public bool isUpgraded2 = false;


    // Start is called before the first frame update
    void Start()
    {
        hoverSprite.GetComponent<SpriteRenderer>().enabled = false;

        IncomingSprite.GetComponent<SpriteRenderer>().enabled = false;
        IncomingSprite.SetActive(false);

        notMoneySprite.GetComponent<SpriteRenderer>().enabled = false;


        buildManager = BuildManager.instance;
    }

    public Vector3 GetBuildPosition()
    {
        return transform.position;
    }

    private void OnMouseDown()
    {
        // After Destroy, Unity's overloaded null check treats the destroyed turret as null, so a
        // sold tile becomes buildable again.
        if (turret != null)
        {
            buildManager.selectNode(this);
            return;
        }
        if(!buildManager.CanBuild)
        { 
            return; 
        }
        // Flags are cleared before building so that a new turret starts at tier zero.
        isUpgraded = false;
        isUpgraded2 = false;

        BuildTurret(buildManager.GetTurretToBuild());
    }

    void BuildTurret(TurretBlueprint blueprint)
    {
        // When money is short, nothing is spent or spawned; only the sound plays.
        if (PlayerStats.Money < blueprint.cost)
        {
            notMonetSound.Play();
            return;
        }
        PlayerStats.Money -= blueprint.cost;

        // Both colliders stay off for the one second that activateCollider waits, so the tile
        // cannot be clicked again during the drop.
        TriggerCollider.enabled = false;
        Collider.enabled = false;
        StartCoroutine(activateCollider());
        StartCoroutine(IncomingBlockinNode());

        GameObject deploy = Instantiate(DropPod, GetBuildPosition(), Quaternion.identity);
        turret = Instantiate(blueprint.prefab, GetBuildPosition(), Quaternion.identity);

        // The drop pod effect is removed after 5 seconds; the turret stays until it is upgraded or
        // sold.
        Destroy(deploy.gameObject, 5f);

        turretBlueprint = blueprint;

    }
    IEnumerator activateCollider()
    {
        yield return new WaitForSeconds(1);
        TriggerCollider.enabled = true;
        Collider.enabled= true;
    }
    IEnumerator IncomingBlockinNode()
    {
        IncomingSprite.SetActive(true);
        IncomingSprite.GetComponent<SpriteRenderer>().enabled = true;
        yield return new WaitForSeconds(1);
        IncomingSprite.GetComponent<SpriteRenderer>().enabled = false;
        IncomingSprite.SetActive(false);
    }

    public void UpgradeTurret()
    {
       
        // This check uses the first-tier cost even for the second upgrade, so tier two needs money
        // of at least upgradeCost and at least upgradeCost2.
        if (PlayerStats.Money < turretBlueprint.upgradeCost)
        {
            notMonetSound.Play();
            Debug.Log("No enough money, To UPGRADE! broke bastard");
            return;
        }
        if (isUpgraded == false)
        {
            PlayerStats.Money -= turretBlueprint.upgradeCost;
            Debug.Log("upgrade 1");

            //Get rid of the old turret
            Destroy(turret);


            //Building the new Upgarde
            turret = Instantiate(turretBlueprint.upgradedPrefab, GetBuildPosition(), Quaternion.identity);

            //Triggered Upgraded feature
            isUpgraded = true;

        }
        else
        {
            // isUpgraded2 is not checked here; NodeUI disables its upgrade button once that flag
            // is set.
            if (isUpgraded)
            {
                if (PlayerStats.Money < turretBlueprint.upgradeCost2)
                {
                    notMonetSound.Play();
                    return;
                }
                Debug.Log("upgrade 2");
                PlayerStats.Money -= turretBlueprint.upgradeCost2;

                Destroy(turret);

                turret = Instantiate(turretBlueprint.upgradedPrefab2, GetBuildPosition(), Quaternion.identity);

                isUpgraded2 = true; 
            }
        }
        
        

        

    }
    public void SellTurret()
    {
        // The refund is read from the blueprint before the blueprint is cleared.
        PlayerStats.Money += turretBlueprint.GetSellAmount();
        Destroy(turret);
        IncomingSprite.GetComponent<SpriteRenderer>().enabled = false;
        IncomingSprite.SetActive(false);
        turretBlueprint = null;
        isUpgraded = false;
        isUpgraded2 = false;
    }
    // Hightlight the translucent sprite on Mouse on and Mouse Off
    private void OnMouseEnter()
    {
        hoverSprite.GetComponent<SpriteRenderer>().enabled = true;
        
        // With no turret chosen, only the hover sprite is shown and the tile keeps its own sprite.
        if (buildManager.GetTurretToBuild() == null)
            return;
        currentSpritePosition = this.transform.position;
        this.transform.GetComponent<SpriteRenderer>().enabled = false;

        //TranslucentSprite
        hoverSprite.transform.position = currentSpritePosition;
        hoverSprite.GetComponent<SpriteRenderer>().enabled = true;

        // The not-enough-money sprite is moved in both cases, but it is made visible only when
        // BuildManager reports too little money.
        if (buildManager.HasMoney)
        {
            notMoneySprite.transform.position = currentSpritePosition;            
        }
        else
        {
            notMoneySprite.transform.position = currentSpritePosition;
            notMoneySprite.GetComponent<SpriteRenderer>().enabled = true;
        }     
    }

    private void OnMouseExit()
    {
        // Restores the tile's sprite and hides both overlays, whether or not OnMouseEnter got past
        // its early return.
        this.transform.GetComponent<SpriteRenderer>().enabled = true;
        hoverSprite.GetComponent<SpriteRenderer>().enabled = false;
        notMoneySprite.GetComponent<SpriteRenderer>().enabled = false;

        
    }
}
