/*
 * Mirrors the plants button for the undead deck: a click chooses it or clears the choice, and it
 * writes to the same ClientMetadata field.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using AURORS_kernel;

public class BeforeGame_undeadButtonBehavior : MonoBehaviour, IPointerClickHandler {
    public GameObject undeadBorder;
    public GameObject plantsBorder;
    public GameObject choiseButton;

    public void OnPointerClick (PointerEventData e) {
        if (undeadBorder.activeInHierarchy) {
            ClientMetadata.beforeGame_selectedDeckId = ID.dummyGuid;
            undeadBorder.SetActive(false);
            choiseButton.SetActive(false);
        }
        else {
            ClientMetadata.beforeGame_selectedDeckId = ClientMetadata.undeadGuid;
            undeadBorder.SetActive(true);
            // Hides the plants border so that only one deck is shown as chosen.
            plantsBorder.SetActive(false);
            choiseButton.SetActive(true);
        }
    }
}
