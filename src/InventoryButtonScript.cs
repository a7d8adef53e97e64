/*
 * One inventory slot: it shows a stored fungus's sprite, name and description, shows its info
 * panel on request, and on use starts the fungus and empties itself.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InventoryButtonScript : MonoBehaviour
{
    public Image infoPanel;
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI descriptionText;
    public FungiScript fungi;
        
    public void ShowPanel()
    {
        // The info panel only opens for a filled slot.
        if (fungi != null)
        {
            infoPanel.gameObject.SetActive(true);
        }
    }

    public void HidePanel()
    {
        infoPanel.gameObject.SetActive(false);
    }

    public void SetFungi(FungiScript newFungi)
    {
        fungi = newFungi;
        GetComponent<Image>().sprite = fungi.GetComponent<SpriteRenderer>().sprite;
        nameText.text = fungi.fungiName;
        descriptionText.text = fungi.fungiDescription;
        GetComponent<Button>().interactable = true;
    }

    public void ActivateFungi()
    {
        // A fungus can only be used when no other effect is on the mouse and the mouse is Waiting,
        // so effects never overlap or start during a move.
        if (fungi != null && PlayerManagerScript.instance.mouse.affectedByFungi == null && PlayerManagerScript.instance.mouse.currentState == MouseScript.MouseState.Waiting)
        {
            infoPanel.gameObject.SetActive(false);
            fungi.Activate();
            // Clearing fungi makes this slot count as empty again for TryAddFungiToInventory, and
            // the button stays disabled until the slot is refilled.
            fungi = null;
            GetComponent<Image>().sprite = null;
            nameText.text = string.Empty;
            descriptionText.text = string.Empty;
            GetComponent<Button>().interactable = false;
        }
    }
}
