/*
 * Keeps the last game state received and turns each new one into view updates for both players.
 * The player's side is built in the constructor from the deck picked before the game. The enemy
 * side is created on the first start call whose state carries both players, which also draws both
 * heroes. Because start calls enemy.rerender every time, the first state it receives needs both
 * players. Phase-dependent UI changes run only when the player's phase differs from the stored
 * one.
 */
using Assets.Scenes.Game.GameManager_.VIEW;
using Assets.Scenes.Game.GameManager_.VIEW.canvas;
using AURORS_kernel;
using AURORS_kernel.Game;
using System;

namespace Assets.Scenes.Game.GameManager_.GameManager_StateMachine_ {
    class GameManager_StateMachine {
        GameToClient state;
        ViewDistributor VIEW;

        public GameManager_StateMachine_PlayerI I;
        /// <summary>
        /// Public so click handlers can check the current phase before acting.
        /// </summary>
        public GAME_PHASE_TYPE stepPhaseI;
        public GameManager_StateMachine_PlayerEnemy enemy;
        GAME_PHASE_TYPE stepPhaseEnemy;

        public GameManager_StateMachine(ViewDistributor VIEW) {
            this.VIEW = VIEW;

            state = null;
            stepPhaseI = GAME_PHASE_TYPE.none;
            stepPhaseEnemy = GAME_PHASE_TYPE.none;

            Guid myDeckId = ClientMetadata.beforeGame_selectedDeckId;
            this.I = new GameManager_StateMachine_PlayerI(this.VIEW, myDeckId);

        }

        public void start(GameToClient newState) {
            // Only the first state creates the enemy wrapper, because state stays null until the
            // end of start.
            if (state == null) {
                if (newState.playerI != null && newState.playerEnemy != null) {
                    Guid enemyDeckId = newState.playerEnemy.getSelectedDeckId();
                    enemy = new GameManager_StateMachine_PlayerEnemy(this.VIEW, enemyDeckId, newState.playerEnemy);
                    VIEW.canvas.renderHeroes( ClientMetadata.beforeGame_selectedDeckId, enemyDeckId);
                }
            }

            this.I.rerender(newState.playerI);
            this.enemy.rerender(newState.playerEnemy);
            VIEW.moreInfoCard.destroyMoreInfoCard();
            changeAllNumberOnField();


            // These locals shadow the fields, so the comparison below checks the new phase against
            // the stored field.
            var stepPhaseI = newState.playerI.getPhase();
            var stepPhaseEnemy = newState.playerEnemy.getPhase();

            // Repeated states in the same phase skip the phase UI entirely.
            if (this.stepPhaseI != stepPhaseI) {
                this.stepPhaseI = stepPhaseI;
                // The enemy's phase is stored only when the player's phase changes.
                this.stepPhaseEnemy = stepPhaseEnemy;

                switch (stepPhaseI) {
                    case GAME_PHASE_TYPE.waiting:
                        VIEW.phaseButton_VIEW.showWaitPhase();
                        VIEW.field.hidingTiles();
                        break;
                    // War hides the portal area and the tiles, change shows the portal area, and
                    // none or any other value leaves the view as it is.
                    case GAME_PHASE_TYPE.war:
                        VIEW.phaseButton_VIEW.showAttackPhase();
                        VIEW.field.hidingPortalArea();
                        VIEW.field.hidingTiles();
                        break;
                    case GAME_PHASE_TYPE.change:
                        VIEW.phaseButton_VIEW.showProtectionPhase();
                        VIEW.field.showPortalArea();
                        break;
                }
            }

            
            this.state = newState;
        }

        /// <summary>
        /// Reads health and money from the wrapped players, which rerender has just replaced with
        /// the new state.
        /// </summary>
        public void changeAllNumberOnField() {
            int myHealth = this.I.player.getHealth();
            int myMoney = this.I.player.getMoney();

            int enemyHealth = this.enemy.player.getHealth();
            int enemyMoney = this.enemy.player.getMoney();

            VIEW.canvas.changeAllNumbers(myHealth,myMoney,enemyHealth,enemyMoney);
        }
    }
}
