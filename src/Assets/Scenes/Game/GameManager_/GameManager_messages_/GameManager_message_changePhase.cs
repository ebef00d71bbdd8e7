/*
 * Asks the server to switch the player's game phase, sending a JSON web socket message tagged with
 * the user's guid, the client-game source and the changePhase operation. ClientMetadata.userInfo
 * must be set before send is called.
 */
using AURORS_kernel;
using UnityEngine;

namespace Assets.Scenes.Game.GameManager_.GameManager_messages_ {
    class GameManager_message_changePhase {
        public void send(GAME_PHASE_TYPE newPhase) {
            GAME_changePhase body = new GAME_changePhase();

            body.userId = ClientMetadata.userInfo.guid;
            body.wherefromType = WEB_SOCKET_WHEREFROM_TYPE.clientGame;
            body.operationType = GAME_OPERATION_TYPE.changePhase;
            body.phaseNow = newPhase;

            API.SendWebSocket(JSON.serialize(body));
        }
    }
}
