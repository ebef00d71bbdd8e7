/*
 * Handles mouse input on a minion model on the field, reading the minion's type and guid from its
 * parent object's name. Hovering shows or clears the info card. Clicks are counted within a short
 * window, and when the window ends, a single click on the player's own active and available minion
 * selects it.
 */
using AURORS_kernel;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scenes.Game.GameManager_.BEHAVIOR.field {
    public class MinionOnField_BEHAVIOR : MonoBehaviour {
        /// <summary>
        /// Seconds from the first click until onClick runs; all clicks inside this window are
        /// counted together.
        /// </summary>
        float mouseTimerLimit = 0.2f;
        bool mouseClicksStarted = false;
        int mouseClicks = 0;

        Dictionary<string, string> getIdInfo() {
            return ID.getIdInfo(this.transform.parent.name);
        }
        public void OnMouseDown () {
            this.mouseClicks++;

            // Only the first click of a burst schedules onClick; later clicks in the burst only
            // raise the count.
            if (this.mouseClicksStarted) return;

            this.mouseClicksStarted = true;
            // Invoke finds the method by its string name, so onClick must keep exactly that name.
            this.Invoke("onClick",this.mouseTimerLimit);
        }

        public void OnMouseEnter() {
            Dictionary<string, string> idInfo = getIdInfo();
            string minionType = idInfo.ContainsKey("Type") ? idInfo["Type"] : "";
            string minionId = idInfo.ContainsKey("Guid") ? idInfo["Guid"] : "";
            GameManager.showMoreInfoAboutMinion(minionType, minionId);
        }

        public void OnMouseExit() {
            GameManager.destroyMoreInfo();
        }

        void onClick() {
            handleMouseClick();
            // Both values are reset after handling, so the next click starts a fresh window.
            this.mouseClicksStarted = false;
            this.mouseClicks = 0;
        }

        private void handleMouseClick() {
            // No selection is possible during the waiting phase, and enemy minions are never
            // selectable.
            if (GameManager.stateMachine.stepPhaseI == GAME_PHASE_TYPE.waiting) return;

            Dictionary<string, string> idInfo = getIdInfo();
            string minionType = idInfo.ContainsKey("Type") ? idInfo["Type"] : "";
            if (minionType.Equals("EnemyMinion")) return;

            string minionId = idInfo.ContainsKey("Guid") ? idInfo["Guid"] : "";

            // Only exactly one click selects; two or more clicks in the window, such as a double
            // click, do nothing.
            if(this.mouseClicks <= 1) {
                if(this.mouseClicks == 1) {
                    Guid minionGuidId = new Guid(minionId);

                    if (!GameManager.getIsActiveMyMinionOnFieldByMinionId(minionGuidId)) return;
                    if (!GameManager.getIsAvailableMyMinion(minionGuidId)) return;

                    GameManager.selectMinion(minionGuidId);
                }
            }
        }
    }
}
