/*
 * Mirrors the opponent's side of the game. Each rerender passes the previous and the new enemy
 * snapshot to the enemy views so they can compare them, then keeps the new snapshot. Hand cards
 * are passed only as counts.
 */
using Assets.Scenes.Game.GameManager_.VIEW;
using AURORS_kernel;
using AURORS_kernel.Game.Entities_;
using AURORS_kernel.Game.Players.PlayerEnemy_;
using System;
using UnityEngine;

namespace Assets.Scenes.Game.GameManager_.GameManager_StateMachine_ {
    class GameManager_StateMachine_PlayerEnemy {
        ViewDistributor VIEW;

        public Guid deckId;
        public PlayerEnemy player;

        public GameManager_StateMachine_PlayerEnemy(ViewDistributor VIEW, Guid deckId, PlayerEnemy player) {
            this.VIEW = VIEW;
            this.deckId = deckId;
            this.player = player;
        }

        public void rerender(PlayerEnemy newPlayer) {
            // A null snapshot counts as zero cards, no minions and the dummy guid for the
            // selection. On the first call both snapshots are the same object, because the
            // constructor stores the player that start then passes in.
            VIEW.cardsInHand_Enemy.rerender(player?.getHandCardsCount() ??0, newPlayer?.getHandCardsCount() ?? 0);

            var newMinionsOnField = newPlayer?.getMinionsOnField() ?? new System.Collections.Generic.Dictionary<Guid, Game_Entity_Minion>();
            var oldMinionsOnField = player?.getMinionsOnField() ?? new System.Collections.Generic.Dictionary<Guid, Game_Entity_Minion>();
            VIEW.minionsOnField_Enemy.rerender(deckId, oldMinionsOnField, newMinionsOnField);

            var oldId = player?.getSelectedMinionId() ?? ID.dummyGuid;
            var newId = newPlayer?.getSelectedMinionId() ?? ID.dummyGuid;
            VIEW.minionsOnField_Enemy.reviewSelectedMinion(oldId,newId);
            // The snapshot is replaced last, since every view call above needs the old one.
            player = newPlayer;

        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException if the minion is not on the field.
        /// </summary>
        public Guid getCardIdByMinionId(Guid minionId) {
            return player.getMinionsOnField()[minionId].getCardId();
        }
    }
}
