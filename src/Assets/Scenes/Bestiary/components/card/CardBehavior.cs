/*
 * Opens the bestiary detail panel for a clicked list entry, using the entry's object name as the
 * card guid string.
 */
using Assets.Scenes.Bestiary.BestiaryManager_;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scenes.Bestiary.components.card {
    public class CardBehavior : MonoBehaviour, IPointerClickHandler {
        public void OnPointerClick(PointerEventData eventData) {
            BestiaryManager.showInfoByCardId(this.name);
        }
    }
}
