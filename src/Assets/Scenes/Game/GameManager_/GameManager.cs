/*
 * Static entry point for the match scene that links the websocket feed, the state machine and the
 * view. createObj must run first. It registers the receive and close callbacks, builds the
 * ViewDistributor from the prefab map and hands it to a new GameManager_StateMachine. It also
 * creates the four outgoing message senders, and if ClientMetadata holds a first game state, it
 * starts the state machine with it. Each later server message becomes a GameToClient that is
 * either fed to the state machine or, once a winner is set, ends the match. The public methods
 * check the local player's state in stateMachine.I before sending a request, and some also update
 * the view directly.
 */
using Assets.Scenes.Game.GameManager_.GameManager_messages_;
using Assets.Scenes.Game.GameManager_.GameManager_StateMachine_;
using Assets.Scenes.Game.GameManager_.VIEW;
using AURORS_kernel;
using AURORS_kernel.Game;
using AURORS_kernel.Game.Entities_;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace Assets.Scenes.Game.GameManager_
{
    static class GameManager
    {
        /// <summary>
        /// Shared view root built in createObj; every method that touches VIEW depends on createObj
        /// having run.
        /// </summary>
        static ViewDistributor VIEW;

        public static GameManager_StateMachine stateMachine;



        /// <summary>
        /// One sender per kind of outgoing request, created once in createObj and reused for every
        /// call.
        /// </summary>
        static GameManager_message_changePhase gameManager_message_changePhase;
        static GameManager_message_playCard gameManager_Message_playCard;
        static GameManager_message_selectMinion gameManager_message_selectMinion;
        static GameManager_message_moveMinion gameManager_message_moveMinion;



        // ====================== INIT ======================

        static void SetCallBack()
        {
            // Both handlers are passed together in one struct to API.SetWebSocketCallBack.
            WebSocketCallBacks callBacksStruct = new WebSocketCallBacks()
            {
                onReceivedCallback = onReceivedCallback,
                onCloseCallback = onCloseCallback
            };
            API.SetWebSocketCallBack(callBacksStruct);
        }

        static void onReceivedCallback(string value)
        {
            // Each message is a full GameToClient snapshot in JSON, and its whoIsWin field decides
            // whether play continues.
            GameToClient newState = JSON.deserialize<GameToClient>(value);
            WHO_IS_TYPE whoIsWin = newState.whoIsWin;

            switch (whoIsWin)
            {
                // NONE means no winner yet, so the snapshot is handed to the state machine.
                case WHO_IS_TYPE.NONE:
                    stateMachine.start(newState);
                    break;

                // Any other value ends the match, and this snapshot never reaches the state
                // machine.
                default:
                    openEndMatchScene(whoIsWin);
                    break;
            }
        }

        static void openEndMatchScene(WHO_IS_TYPE whoIsWin)
        {
            // Only ENEMY and ME set the end window; any other non-NONE value leaves matchEndWindow
            // as it was when the end scene loads.
            switch (whoIsWin)
            {
                case WHO_IS_TYPE.ENEMY:
                    ClientMetadata.matchEndWindow = MatchEndType.defeat;
                    break;

                case WHO_IS_TYPE.ME:
                    ClientMetadata.matchEndWindow = MatchEndType.victory;
                    break;
            }
            UnityEngine.SceneManagement.SceneManager.LoadScene(ClientMetadata.sceneName_EndMatch);
        }

        /// <summary>
        /// Close events are accepted and ignored.
        /// </summary>
        static void onCloseCallback(bool value) { }



        public static void createObj(Dictionary<string, Dictionary<string, GameObject>> prefabs)
        {
            // Registers the websocket handlers before the view and state machine are built.
            SetCallBack();

            VIEW = new ViewDistributor(prefabs);

            stateMachine = new GameManager_StateMachine(VIEW);


            gameManager_message_changePhase = new GameManager_message_changePhase();
            gameManager_Message_playCard = new GameManager_message_playCard();
            gameManager_message_selectMinion = new GameManager_message_selectMinion();
            gameManager_message_moveMinion = new GameManager_message_moveMinion();


            // When no first snapshot is stored, the state machine is started only by the first
            // websocket message.
            GameToClient game_Json = ClientMetadata.firstGameToClient;

            if (game_Json == null)
                return;

            stateMachine.start(game_Json);
        }


        // ====================== PHASE ======================


        public static void changePhase()
        {
            // Sends the phase the local player is in now, as read from the state machine.
            gameManager_message_changePhase.send(stateMachine.stepPhaseI);
        }



        // ====================== PLAY CARD ======================


        public static void playCard(string deckCardId)
        {
            // New cards always go to the local player's camp at the first free slot; a negative
            // index stops the play before anything is sent.
            int firstFreePosition = stateMachine.I.getFirstFreePositionInCamp();

            if (firstFreePosition < 0)
                return;


            // The Guid constructor throws FormatException when deckCardId is not a valid Guid
            // string.
            Guid deckCardId_guid = new Guid(deckCardId);


            // Null means the local player has no such card, so the play is dropped.
            Game_Entity_Card card_Json = stateMachine.I.getCardInGameInfoByDeckCardId(deckCardId_guid);
            if (card_Json == null)
                return;


            // Cost is checked on the client before sending; a card costing 3 with 2 money is not
            // sent.
            int currentPlayer_money = stateMachine.I.player.getMoney();
            if (currentPlayer_money < card_Json.getCost())
                return;


            // The request names the card, the camp and the slot found above. The view is not
            // changed here and waits for the next snapshot.
            GameManager_message_playCard_struct gameManager_message_playCard_struct = new GameManager_message_playCard_struct()
            {
                deckCardId = deckCardId_guid,
                location = ENTITY_ON_FIELD_LOCATION_TYPE.camp,
                locationIndex = firstFreePosition
            };

            gameManager_Message_playCard.send(gameManager_message_playCard_struct);
        }



        // ====================== MORE INFO ======================


        public static void destroyMoreInfo()
        {
            VIEW.moreInfoCard.destroyMoreInfoCard();
        }

        public static void showMoreInfoAboutMyCard(string deckCardId)
        {
            // Same Guid parsing as playCard; an invalid string throws.
            Guid deckCardId_guid = new Guid(deckCardId);


            // The card id and the optional substitute are both resolved from the deck card id. The
            // deck passed to the popup is the local player's selected deck from ClientMetadata.
            Guid cardId = stateMachine.I.getCardIdByDeckCardId(deckCardId_guid);

            CardFactory_Substitute card_Substitute = stateMachine.I.getCardFactory_SubstituteByDeckCardId(deckCardId_guid);


            VIEW.moreInfoCard.createMoreInfoCard(ClientMetadata.beforeGame_selectedDeckId, cardId, card_Substitute);
        }

        public static void showMoreInfoAboutMinion(string type, string minionId)
        {
            Guid minionId_guid = new Guid(minionId);


            Guid cardId;

            // type must be exactly MyMinion or EnemyMinion to pick whose state to query; any other
            // string leaves both ids as ID.dummyGuid, and the method returns.
            if (type == "MyMinion")
                cardId = stateMachine.I.getCardIdByMinionId(minionId_guid);

            else if (type == "EnemyMinion")
                cardId = stateMachine.enemy.getCardIdByMinionId(minionId_guid);

            else
                cardId = ID.dummyGuid;



            Guid deckId;

            if (type == "MyMinion")
                deckId = stateMachine.I.deckId;

            else if (type == "EnemyMinion")
                deckId = stateMachine.enemy.deckId;

            else
                deckId = ID.dummyGuid;


            // Either id equal to ID.dummyGuid stops the popup from opening.
            if (cardId == ID.dummyGuid || deckId == ID.dummyGuid)
                return;


            // Minions pass no substitute, unlike showMoreInfoAboutMyCard.
            VIEW.moreInfoCard.createMoreInfoCard(deckId, cardId, null);
        }



        // ====================== MINION ON FIELD ======================



        public static bool getIsActiveMyMinionOnFieldByMinionId(Guid minionGuid)
        {
            var playerMinions = stateMachine.I.player.getMinionsOnField();

            // A minion that is not on the local player's field counts as inactive.
            if (!playerMinions.ContainsKey(minionGuid))
                return false;

            return playerMinions[minionGuid].getIsActive();
        }

        public static bool getIsAvailableMyMinion(Guid minionGuid)
        {
            var playerMinions = stateMachine.I.player.getMinionsOnField();

            // An unknown minion gets location none, so it is reported as available.
            ENTITY_ON_FIELD_LOCATION_TYPE location = playerMinions.ContainsKey(minionGuid) ? playerMinions[minionGuid].getLocation() : ENTITY_ON_FIELD_LOCATION_TYPE.none;


            // During the war phase a minion still in the camp is not available; in every other
            // phase and location it is.
            if (stateMachine.stepPhaseI == GAME_PHASE_TYPE.war && location == ENTITY_ON_FIELD_LOCATION_TYPE.camp)
                return false;

            return true;
        }

        public static void selectMinion(Guid minionGuid)
        {
            Guid selectedId = stateMachine.I.player.getSelectedMinionId();

            if (!string.IsNullOrEmpty(selectedId.ToString()))
            {
                // Choosing the already selected minion again deselects it by sending ID.dummyGuid
                // and hiding the tiles, and nothing else is sent.
                if (selectedId == minionGuid && stateMachine.I.player.getMinionsOnField().ContainsKey(minionGuid))
                {
                    gameManager_message_selectMinion.send(ID.dummyGuid);

                    VIEW.field.hidingTiles();

                    return;
                }
            }


            // The tile display depends on the phase: change calls showTiles(true) and war calls
            // showTiles(false). In other phases no tiles are shown, but the selection is still
            // sent.
            if (stateMachine.stepPhaseI == GAME_PHASE_TYPE.change)
            {
                VIEW.field.showTiles(true);
            }

            if (stateMachine.stepPhaseI == GAME_PHASE_TYPE.war)
            {
                VIEW.field.showTiles(false);
            }


            gameManager_message_selectMinion.send(minionGuid);
        }

        public static void moveMinion(ENTITY_ON_FIELD_LOCATION_TYPE whereTiles, int newPosition)
        {
            // Acts on the minion the player state marks as selected; if that id is not on the
            // field, nothing happens.
            Guid minionGuid = stateMachine.I.player.getSelectedMinionId();

            if (!stateMachine.I.player.getMinionsOnField().ContainsKey(minionGuid))
                return;


            // The figure is moved and the tiles hidden before the request is sent, so the minion
            // shows at its new place at once.
            VIEW.minionsOnField_I.moveMinion(minionGuid, whereTiles, newPosition);
            VIEW.field.hidingTiles();

            GameManager_message_moveMinion_struct gameManager_message_moveMinion_struct = new GameManager_message_moveMinion_struct()
            {
                minionId = minionGuid,
                newLocation = whereTiles,
                newLocationIndex = newPosition
            };

            gameManager_message_moveMinion.send(gameManager_message_moveMinion_struct);
        }
    }
}
