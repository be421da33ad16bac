/*
 * On click, spawns the chosen trap prefab at the spawn point, parents it under the area object,
 * and hides both pop-ups.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class spawnTrap : MonoBehaviour
{
    public GameObject trapSelect;
    public GameObject trapChoosen;
    public Transform spawnlocation;
    public GameObject popUpOne;
    public GameObject popUpTwo;
    public GameObject areaSelect;

    


    public BoxCollider2D popupOneCollider;
    public BoxCollider2D popupTwoCollider;

    private void OnMouseDown()
    {
        trapChoosen = Instantiate(trapSelect, spawnlocation.transform.position, Quaternion.Euler(0, 0, 0));
        // Setting the parent keeps the trap's world position and adds one to areaSelect's child
        // count.
        trapChoosen.transform.parent = areaSelect.transform;
  

        popUpOne.GetComponent<Renderer>().material.color = Color.clear;
        popupOneCollider.enabled = false;

        popUpTwo.GetComponent<Renderer>().material.color = Color.clear;
        popupTwoCollider.enabled = false;
    }
}
