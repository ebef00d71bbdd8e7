/*
 * Clicking asks the server over the shared WebSocket to move the current user, with the deck
 * chosen before the game, into the matchmaking queue.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using AURORS_kernel;

public class BeforeGame_ChoiseButtonBehavior : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData e)
    {
        MATCHMAKING matchmaking = new MATCHMAKING();
        matchmaking.userId = ClientMetadata.userInfo.guid;
        matchmaking.wherefromType = WEB_SOCKET_WHEREFROM_TYPE.BEFORE_GAME;
        matchmaking.operationType = MATCHMAKING_OPERATION_TYPE.TRANSFORM_TO_QUEUE;
        matchmaking.deckId = ClientMetadata.beforeGame_selectedDeckId;

        // The request travels as JSON on the socket; any reply comes back through the socket's
        // received-message callback, not here.
        API.SendWebSocket(JSON.serialize<MATCHMAKING>(matchmaking));
    }
}
