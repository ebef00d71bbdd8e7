using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using AURORS_kernel;

public class BeforeGame_ChoiseButtonBehavior : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData e)
    {
        MATCHMAKING buffer = new MATCHMAKING();
        buffer.userId = ClientMetadata.userInfo.guid;
        buffer.wherefromType = WEB_SOCKET_WHEREFROM_TYPE.BEFORE_GAME;
        buffer.operationType = MATCHMAKING_OPERATION_TYPE.TRANSFORM_TO_QUEUE;
        buffer.deckId = ClientMetadata.beforeGame_selectedDeckId;

        API.SendWebSocket(JSON.serialize<MATCHMAKING>(buffer));
    }
}
