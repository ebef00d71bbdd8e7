/*
 * Mirrors the local player's side. It keeps the latest PlayerI snapshot, and rerender passes the
 * old and new minions, selection and hand to the views so they can apply the differences. It also
 * answers lookups from the snapshot: the card id for a minion or deck card, the cost, damage and
 * health text for a hand card, and the lowest free camp slot. Card counts per card id are taken
 * from the chosen deck when the wrapper is built.
 */
using Assets.Scenes.Game.GameManager_.VIEW;
using AURORS_kernel;
using AURORS_kernel.Game.Entities_;
using AURORS_kernel.Game.Players.PlayerI_;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scenes.Game.GameManager_.GameManager_StateMachine_ {
    class GameManager_StateMachine_PlayerI {
        ViewDistributor VIEW;

        public Guid deckId;
        public PlayerI player;

        Dictionary<Guid, int> cardsCountByCardId;

        public GameManager_StateMachine_PlayerI(ViewDistributor VIEW, Guid deckId) {
            this.VIEW = VIEW;
            this.deckId = deckId;
            cardsCountByCardId = ClientMetadata.getDeckByDeckId(deckId).cardCountMapById;
        }

        public void rerender(PlayerI newPlayer) {
            // Old values are read before player is replaced. A null player on the first call
            // yields empty collections and the dummy guid.
            Dictionary<Guid, Game_Entity_Minion> oldMinionsOnField = player?.getMinionsOnField() ?? new Dictionary<Guid, Game_Entity_Minion>();
            Guid oldSelectedMinionId = player?.getSelectedMinionId() ?? ID.dummyGuid;
            List<Guid> oldHandCards = player?.getHandCards() ?? new List<Guid>();
            Dictionary<Guid, Guid> oldCardIdByDeckCardId = player?.getCardIdByDeckCardId() ?? new Dictionary<Guid, Guid>();

            player = newPlayer;

            Dictionary<Guid, Game_Entity_Minion> newMinionsOnField = newPlayer?.getMinionsOnField() ?? new Dictionary<Guid, Game_Entity_Minion>();
            VIEW.minionsOnField_I.rerender(deckId, oldMinionsOnField, newMinionsOnField);

            Guid newSelectedMinionId = newPlayer?.getSelectedMinionId() ?? ID.dummyGuid;
            VIEW.minionsOnField_I.reviewSelectedMinion(oldSelectedMinionId, newSelectedMinionId);

            List<Guid> newHandCards = newPlayer?.getHandCards() ?? new List<Guid>();
            Dictionary<Guid, Guid> newCardIdByDeckCardId = newPlayer?.getCardIdByDeckCardId() ?? new Dictionary<Guid, Guid>();
            // The hand view receives getCardFactory_SubstituteByDeckCardId as a callback, and that
            // method reads player, which already holds the new snapshot.
            VIEW.cardsInHand_I.rerender(deckId, getCardFactory_SubstituteByDeckCardId, oldHandCards, newHandCards, oldCardIdByDeckCardId, newCardIdByDeckCardId);
        }

        public Guid getCardIdByMinionId(Guid minionId) {
            return player.getMinionsOnField()[minionId].getCardId();
        }

        /// <summary>
        /// Returns ID.dummyGuid rather than throwing for an unknown deck card id.
        /// </summary>
        public Guid getCardIdByDeckCardId(Guid deckCardId) {
            Dictionary<Guid, Guid> cardIdByDeckCardId =  player.getCardIdByDeckCardId();
            if (!cardIdByDeckCardId.ContainsKey(deckCardId))
                return ID.dummyGuid;

            return cardIdByDeckCardId[deckCardId];
        }

        /// <summary>
        /// Returns null for a deck card id that is not in the card store.
        /// </summary>
        public Game_Entity_Card getCardInGameInfoByDeckCardId(Guid deckCardId) {
            Dictionary<Guid, Game_Entity_Card> cardStore = player.getCardStore();
            if (!cardStore.ContainsKey(deckCardId))
                return null;
            return cardStore[deckCardId];
        }

        /// <summary>
        /// Cost is always converted to text, while a negative damage or health becomes null; for
        /// example, damage -1 with health 4 gives damage null and health "4".
        /// </summary>
        public CardFactory_Substitute getCardFactory_SubstituteByDeckCardId(Guid deckCardId) {
            Game_Entity_Card card = getCardInGameInfoByDeckCardId(deckCardId);
            return new CardFactory_Substitute {
                cost = card.getCost().ToString(),
                damage = card.getDamage() < 0 ? null : card.getDamage().ToString(),
                health = card.getHealth() < 0 ? null : card.getHealth().ToString()
            };
        }

        /// <summary>
        /// Collects the camp indexes of the player's minions. It returns -1 when their count equals
        /// Constans.locationIndexMax, and otherwise the smallest index missing from the sorted
        /// list; for example, occupied 0,1,3 gives 2, and 0,1,2 gives 3.
        /// </summary>
        public int getFirstFreePositionInCamp() {
            List<int> locationIndexes = new List<int>();
            foreach (Game_Entity_Minion minion in player?.getMinionsOnField().Values ?? new Dictionary<Guid, Game_Entity_Minion>().Values) {
                if (minion.getLocation() == ENTITY_ON_FIELD_LOCATION_TYPE.camp) {
                    locationIndexes.Add(minion.getLocationIndex());
                }
            }

            // The full-camp check counts minions, not distinct indexes.
            if (locationIndexes.Count == Constans.locationIndexMax)
                return -1;

            locationIndexes.Sort();

            int firstFreePosition = 0;
            // Counts up from 0 and stops at the first gap.
            foreach (int locIdx in locationIndexes) {
                if(locIdx != firstFreePosition)
                    break;

                firstFreePosition++;
            }
            return firstFreePosition;
        }
    }
}
