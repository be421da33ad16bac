/*
 * Holds the deploy menu and the button references, and exposes a static instance found by the GM
 * tag in Awake. ToggleDeployMenu flips the menu's active state and passes the new state to
 * onToggleDeployMenu.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMaster : MonoBehaviour {
    public delegate void DeployMenuCallBack(bool active);
    public delegate void AbilityCallBack(bool inactive);
    public Button DeployMenuButton;
    public Button DeployMenuButtonOFF;
    public bool isDeployOn;
    public Button TanksButton;
    public Button DronesButton;
    public Button FrozenrayButton;
    public Button MisilesButton;



    public static GameMaster gm;
    private void Awake()
    {
        if(gm == null)
        {
            // Looks up by tag rather than using this, so the static points at the object tagged
            // GM. It stays set through later Awakes.
            gm = GameObject.FindGameObjectWithTag("GM").GetComponent<GameMaster>();
        }
        
    }

    [SerializeField]
    private GameObject DeployMenu;
    public GameObject DeployButton;

   

 
    public DeployMenuCallBack onToggleDeployMenu;
    public AbilityCallBack onToggleAbility;
    public void ToggleDeployMenu()
    {
        DeployMenu.SetActive(!DeployMenu.activeSelf);
        // Invoking with no subscriber throws, so one must be added before the first toggle.
        onToggleDeployMenu.Invoke(DeployMenu.activeSelf);
    }
    void Update()
    {
       

    }
}
