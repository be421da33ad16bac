/*
 * Shows a set of popup objects each time this object is enabled. Once DisablePopups hides them, it
 * sets a lock that stops later enables from reopening them.
 */
using UnityEngine;

public class LittlePOPUPS : MonoBehaviour {

    public GameObject triggerPopups;
    public GameObject[] popups;
    public GameObject popUpsUpgrade1;
    bool lockOpen = false;




    void OnEnable()
    {
       
        // Popups only open on enable while unlocked and while a trigger object is assigned.
        if (lockOpen == false && triggerPopups != null)
        {
            foreach (GameObject popup in popups)
            {
                popup.SetActive(true);
            }
        }
       
    }

    // Update is called once per frame
    void Update () {
		
	}


    public void DisablePopups()
    {
        foreach (GameObject popup in popups)
        {
            // Hidden, not destroyed, so pushButton can still show them.
            popup.SetActive(false);
        }

        lockOpen = true;

    }

    /// <summary>
    /// Shows the popups even after the lock is set, because the lock only affects OnEnable.
    /// </summary>
    public void pushButton()
    {
        foreach (GameObject popup in popups)
        {
            popup.SetActive(true);
        }

    }

    public void DisablePopupsUpgrade()
    {
        popUpsUpgrade1.SetActive(false);
    }

}
