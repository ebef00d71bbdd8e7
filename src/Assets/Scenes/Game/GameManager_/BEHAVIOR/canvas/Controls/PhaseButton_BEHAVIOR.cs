/*
 * Forwards a click on the phase button to GameManager.changePhase; the click data is not used.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Assets.Scenes.Game.GameManager_.BEHAVIOR.canvas.Controls {
    public class PhaseButton_BEHAVIOR : MonoBehaviour, IPointerClickHandler {
        public void OnPointerClick(PointerEventData eventData) {
            GameManager.changePhase();
        }
    }
}
