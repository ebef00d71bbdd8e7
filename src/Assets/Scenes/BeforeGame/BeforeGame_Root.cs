/*
 * Hands the two inspector-assigned panel objects to the static callback holder on Awake, and
 * closes the socket through API when the application quits.
 */
using UnityEngine;

namespace Assets.Scenes.BeforeGame
{
    class BeforeGame_Root : MonoBehaviour
    {
        public GameObject choiseDeck;
        public GameObject searchOpponent;

        private void Awake()
        {
            // These keys must match the strings createObj looks up, or that panel stays null.
            var prefabWebSocketCallbacks = new System.Collections.Generic.Dictionary<string, GameObject>
        {
            { "choiseDeck", choiseDeck },
            { "searchOpponent", searchOpponent }
        };
            BeforeGame_WebSocketCallbacks.createObj(prefabWebSocketCallbacks);
        }
        void OnApplicationQuit()
        {
            API.CloseWebSocket();
        }

    }
}
