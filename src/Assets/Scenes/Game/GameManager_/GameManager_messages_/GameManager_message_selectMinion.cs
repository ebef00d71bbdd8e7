/*
 * Tells the server which minion the player picked, sending a JSON web socket message with the
 * user's guid, the client-game source, the selectMinion operation and the minion's id.
 */
using AURORS_kernel;
using System;
using UnityEngine;

namespace Assets.Scenes.Game.GameManager_.GameManager_messages_ {
    class GameManager_message_selectMinion {
        public void send(Guid minionId) {
            GAME_selectMinion body = new GAME_selectMinion();

            body.userId = ClientMetadata.userInfo.guid;
            body.wherefromType = WEB_SOCKET_WHEREFROM_TYPE.clientGame;
            body.operationType = GAME_OPERATION_TYPE.selectMinion;
            body.minionId = minionId;

            API.SendWebSocket(JSON.serialize(body));
        }
    }
}
