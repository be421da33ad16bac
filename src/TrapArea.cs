/*
 * Toggles two pop-up choices on and off when the area is clicked, and turns the area's own
 * collider off once the area has four or more children.
 */
using UnityEngine;

public class TrapArea : MonoBehaviour
{
    public GameObject popUpOne;
    public GameObject popUpTwo;
    public BoxCollider2D popupOneCollider;
    public BoxCollider2D popupTwoCollider;

    private bool pressArea;

    public int childCount;
    public BoxCollider2D areaTrapCollider;
    // Start is called before the first frame update
    void Start()
    {
        pressArea = false;

        // Pop-ups start hidden: a clear colour makes them invisible, and the disabled colliders
        // stop their clicks.
        popUpOne.GetComponent<Renderer>().material.color = Color.clear;
        popupOneCollider.enabled = false;

        popUpTwo.GetComponent<Renderer>().material.color = Color.clear;
        popupTwoCollider.enabled = false;

        childCount = this.transform.childCount;
        
    }

    private void FixedUpdate()
    {
        childCount = this.transform.childCount;
        // Checked every physics step: with three or fewer children the area can be clicked, and
        // with four or more it cannot, so adding a fourth child blocks clicks until one is
        // removed.
        if(transform.childCount <= 3)
        {
            areaTrapCollider.enabled = true;
        }
        if(transform.childCount >= 4)
        {
            areaTrapCollider.enabled = false;
        }
    }

    private void OnMouseDown()
    {
        bool choice = true;
        // Inside OnMouseDown the left button was just pressed, so pressArea alone decides the
        // outcome: the first click shows both pop-ups and the next click hides them.
        if (Input.GetMouseButtonDown(0) & pressArea == false)
        {
            
            pressArea = true;

            popUpOne.GetComponent<Renderer>().material.color = Color.white;
            popupOneCollider.enabled = true;

            popUpTwo.GetComponent<Renderer>().material.color = Color.white;
            popupTwoCollider.enabled = true;

            
        }
        else
        {      
            if(Input.GetMouseButtonDown(0) & pressArea == choice)
            {
                pressArea = false;

                popUpOne.GetComponent<Renderer>().material.color = Color.clear;
                popupOneCollider.enabled = false;

                popUpTwo.GetComponent<Renderer>().material.color = Color.clear;
                popupTwoCollider.enabled = false;
            }
        }
    }
}
