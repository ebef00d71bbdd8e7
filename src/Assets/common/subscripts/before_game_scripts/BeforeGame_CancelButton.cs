/*
 * Closes the WebSocket connection through the API when this object is clicked.
 */
using AURORS_kernel;
using UnityEngine;
using UnityEngine.EventSystems;


public class BeforeGame_CancelButton : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData e)
    {
        API.CloseWebSocket();
    }
    
}
