/*
 * Clicking returns the player from the end-of-match screen to the main menu scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AURORS_kernel;

public class EndMatch_click : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick (PointerEventData e) {
        SceneManager.LoadScene(ClientMetadata.sceneName_MainMenu);
    }
}
