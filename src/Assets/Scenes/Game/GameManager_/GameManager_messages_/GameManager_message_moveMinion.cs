/*
 * Sends a moveMinion request over the web socket. The message carries the user's guid, the
 * client-game source and the operation, plus the minion id and its target location and index
 * copied from the given struct, serialized to JSON.
 */
using AURORS_kernel;
using UnityEngine;

namespace Assets.Scenes.Game.GameManager_.GameManager_messages_ {
    class GameManager_message_moveMinion {
        public void send(GameManager_message_moveMinion_struct gameManager_Message_moveMinion_struct) {
            GAME_moveMinion body = new GAME_moveMinion();

            body.userId = ClientMetadata.userInfo.guid;
            body.wherefromType = WEB_SOCKET_WHEREFROM_TYPE.clientGame;
            body.operationType = GAME_OPERATION_TYPE.moveMinion;
            // Values are copied as given; the location type and index are not checked here.
            body.minionId = gameManager_Message_moveMinion_struct.minionId;
            body.newLocation = gameManager_Message_moveMinion_struct.newLocation;
            body.newLocationIndex = gameManager_Message_moveMinion_struct.newLocationIndex;

            API.SendWebSocket(JSON.serialize(body));
        }
    }
}
