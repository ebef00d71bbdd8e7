/*
 * Sends a playCard request naming the deck card to play and the field location and index to place
 * it at. It goes to the server as JSON over the web socket, tagged with the user's guid and the
 * client-game source.
 */
using AURORS_kernel;
using UnityEngine;

namespace Assets.Scenes.Game.GameManager_.GameManager_messages_ {
    class GameManager_message_playCard {
        public void send(GameManager_message_playCard_struct gameManager_Message_PlayCard) {
            GAME_playCard body = new GAME_playCard();

            body.userId = ClientMetadata.userInfo.guid;
            body.wherefromType = WEB_SOCKET_WHEREFROM_TYPE.clientGame;
            body.operationType = GAME_OPERATION_TYPE.playCard;
            // The struct's location and locationIndex fill the message's field_location and
            // field_locationIndex.
            body.deckCardId = gameManager_Message_PlayCard.deckCardId;
            body.field_location = gameManager_Message_PlayCard.location;
            body.field_locationIndex = gameManager_Message_PlayCard.locationIndex;

            API.SendWebSocket(JSON.serialize(body));
        }
    }
}
