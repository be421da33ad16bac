/*
 * Shows or hides a sell button each time this object is clicked.
 */
using UnityEngine;

public class popUpTrap : MonoBehaviour
{
    public GameObject sellButton;
    public BoxCollider2D sellButtonCollider;

    /// <summary>
    /// Starts false by default, so the first click shows the button; it flips on every click after
    /// that.
    /// </summary>
    private bool sellButtonAppear;

    // Start is called before the first frame update
    void Start()
    {
        // Hidden means a clear material colour plus a disabled collider, so the invisible button
        // cannot be clicked.
        sellButton.GetComponent<Renderer>().material.color = Color.clear;
        sellButtonCollider.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnMouseDown()
    {

        if(sellButtonAppear == false)
        {
            sellButton.GetComponent<Renderer>().material.color = Color.white;
            sellButtonCollider.enabled = true;
            sellButtonAppear = true;
        }
        else
        {
            if(sellButtonAppear == true)
            {
                sellButton.GetComponent<Renderer>().material.color = Color.clear;
                sellButtonCollider.enabled = false;
                sellButtonAppear = false;
            }
        }
        
        
    }
}
