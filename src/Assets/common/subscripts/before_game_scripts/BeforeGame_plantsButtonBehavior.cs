/*
 * Toggles the plants deck as the chosen deck on each click. Choosing it records the plants id,
 * shows its border and the choice button, and hides the undead border. Clicking it again sets the
 * id to ID.dummyGuid and hides the border and the button.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using AURORS_kernel;

public class BeforeGame_plantsButtonBehavior : MonoBehaviour, IPointerClickHandler {
    public GameObject plantsBorder;
    public GameObject undeadBorder;
    public GameObject choiseButton;

    public void OnPointerClick (PointerEventData e) {
        // The border's visibility is the only record of whether this deck is chosen.
        if (plantsBorder.activeInHierarchy) {
            ClientMetadata.beforeGame_selectedDeckId = ID.dummyGuid;
            plantsBorder.SetActive(false);
            choiseButton.SetActive(false);
        }
        else {
            ClientMetadata.beforeGame_selectedDeckId = ClientMetadata.plantsGuid;
            plantsBorder.SetActive(true);
            // Hides the other deck's border so that only one deck is shown as chosen.
            undeadBorder.SetActive(false);
            choiseButton.SetActive(true);
        }
    }
}
