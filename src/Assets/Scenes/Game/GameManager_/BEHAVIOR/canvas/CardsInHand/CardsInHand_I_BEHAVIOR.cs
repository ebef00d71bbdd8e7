/*
 * Handles pointer events on a card in the player's hand, reading the card's type and guid from its
 * object name through ID.getIdInfo. Hovering shows or removes the enlarged card info. Clicking
 * plays the card only when it is the player's own card during the war phase.
 */
using AURORS_kernel;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scenes.Game.GameManager_.BEHAVIOR.canvas.CardsInHand {
    public class CardsInHand_I_BEHAVIOR : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler {
        private Dictionary<string, string> getIdInfo() {
            return ID.getIdInfo(this.name);
        }
        public void OnPointerClick(PointerEventData eventData) {
            Dictionary<string, string> idInfo = getIdInfo();
            // A name with no "Type" entry becomes an empty type, which matches neither check, so
            // the click is ignored.
            string cardType = idInfo.ContainsKey("Type") ? idInfo["Type"] : "";
            if (cardType.Equals("EnemyCard")) return;
            if (cardType.Equals("MyCard") && GameManager.stateMachine.stepPhaseI == GAME_PHASE_TYPE.war) {
                GameManager.playCard(idInfo["Guid"]);
            }
        }

        public void OnPointerEnter(PointerEventData eventData) {
            GameManager.showMoreInfoAboutMyCard(getIdInfo()["Guid"]);
        }

        public void OnPointerExit(PointerEventData eventData) {
            GameManager.destroyMoreInfo();
        }
    }
}
