/*
 * Stores the pre-game panel objects in static fields and registers socket handlers for matchmaking
 * messages. A search start hides the deck-choice panel and shows the search panel. A found
 * opponent records the enemy id and who plays first in ClientMetadata, then loads the game scene.
 * Any socket close loads the main menu. createObj both fills the fields and registers the
 * handlers, so the fields are set before any handler can run.
 */
using AURORS_kernel;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

namespace Assets.Scenes.BeforeGame
{
    static class BeforeGame_WebSocketCallbacks
    {
        private static GameObject choiseDeck;
        private static GameObject searchOpponent;

        public static void createObj(Dictionary<string, GameObject> prefabWebSocketCallbacks)
        {
            // A missing key leaves the field null instead of throwing.
            choiseDeck = prefabWebSocketCallbacks.ContainsKey("choiseDeck") ? prefabWebSocketCallbacks["choiseDeck"] : null;
            searchOpponent = prefabWebSocketCallbacks.ContainsKey("searchOpponent") ? prefabWebSocketCallbacks["searchOpponent"] : null;

            SetCallBack();
        }

        private static void SetCallBack()
        {
            var webSocketCallbacks = new WebSocketCallBacks
            {
                onReceivedCallback = onReceivedCallback,
                onCloseCallback = openMainMenu,
            };

            API.SetWebSocketCallBack(webSocketCallbacks);
        }


        private static void onReceivedCallback(string value)
        {
            var answer = JSON.deserialize<MATCHMAKING>(value);
            // Operation types other than these two are ignored.
            switch (answer.operationType)
            {
                case MATCHMAKING_OPERATION_TYPE.START_SEARCH:
                    openSearchOpponent();
                    break;
                case MATCHMAKING_OPERATION_TYPE.FOUND_OPPONENT:

                    // Kept in ClientMetadata's static members so the values outlive this scene
                    // after the load.
                    ClientMetadata.enemyId = answer.enemyId;
                    ClientMetadata.firstGameToClient = answer.firstGameToClient;

                    openGameScene();
                    break;
            }
        }
        private static void openSearchOpponent()
        {
            choiseDeck.SetActive(false);
            searchOpponent.SetActive(true);
        }
        private static void openGameScene()
        {
            SceneManager.LoadScene(ClientMetadata.sceneName_Game);
        }
        /// <summary>
        /// The bool from the close callback is ignored.
        /// </summary>
        private static void openMainMenu(bool value)
        {
            SceneManager.LoadScene(ClientMetadata.sceneName_MainMenu);
        }
    }
}
