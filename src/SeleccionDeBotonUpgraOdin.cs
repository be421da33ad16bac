/*
 * Upgrade panel button that swaps in its own details when the EventSystem selects it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SeleccionDeBotonUpgraOdin : MonoBehaviour, ISelectHandler, IDeselectHandler
{
    public Button TechButton;
    public Button confirmarUpgrade;
    public Button OtroUpgrade;
    public Button OtroUpgrade2;
    public Text descripcionTitle;
    public Text descripcionTech;

    public void OnSelect(BaseEventData eventData)
    {
        // Hides the two alternative upgrade buttons and shows this button's title, description and
        // confirm button.
        OtroUpgrade.gameObject.SetActive(false);
        OtroUpgrade2.gameObject.SetActive(false);
        Debug.Log("onSelect");
        descripcionTitle.gameObject.SetActive(true);
        confirmarUpgrade.gameObject.SetActive(true);
        descripcionTech.gameObject.SetActive(true);
    }

    public void OnDeselect(BaseEventData eventData)
    {
        // Only the texts are hidden; the confirm button stays active and the other upgrades stay
        // hidden until something else restores them.
        Debug.Log("onDeSelect");
        descripcionTitle.gameObject.SetActive(false);
        descripcionTech.gameObject.SetActive(false);
    }
}
