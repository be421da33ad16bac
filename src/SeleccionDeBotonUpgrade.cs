/*
 * Upgrade button that highlights its icon and reveals its description on hover or selection, and
 * hides them when the pointer leaves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SeleccionDeBotonUpgrade : MonoBehaviour, ISelectHandler, IPointerExitHandler, IPointerEnterHandler
{
    public Button TechButton;
    public Button confirmarUpgrade;
    public Text descripcionTech;
    public Image icon;
    public Color onIcon;
    public Color offIcon;

    private void Start()
    {
        icon.color = offIcon;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Pointer exit hides the confirm button even when the button was reached by selection
        // rather than by hovering.
        descripcionTech.gameObject.SetActive(false);
        confirmarUpgrade.gameObject.SetActive(false);
        icon.color = offIcon;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Hovering makes the confirm button interactable and shows the text but does not activate
        // the confirm button; only OnSelect activates it.
        confirmarUpgrade.interactable= true;
        icon.color = onIcon;
        descripcionTech.gameObject.SetActive(true);
    }

    public void OnSelect(BaseEventData eventData)
    {
        confirmarUpgrade.interactable = true;
        confirmarUpgrade.gameObject.SetActive(true);
        descripcionTech.gameObject.SetActive(true);
        icon.color = onIcon; 
    }
}
