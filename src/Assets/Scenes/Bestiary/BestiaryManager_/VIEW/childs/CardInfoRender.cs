/*
 * Shows the detail panel for one card: a face-up preview built by CardFactory and parented under
 * the preview slot, plus a text description looked up in the current user's decks. BestiaryManager
 * calls clear before fillInfoSide, so only one preview exists at a time and the old one is
 * destroyed first.
 */
using AURORS_kernel;
using AURORS_kernel.Deck_;
using AURORS_kernel.Deck_.Deck_Card_;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scenes.Bestiary.BestiaryManager_.VIEW.childs {
    class CardInfoRender : MonoBehaviour {
        GameObject cardPreviewParent;
        CardFactory cardModel;

        GameObject cardPreview;

        GameObject cardDescription;

        public CardInfoRender(Dictionary<string, GameObject> prefabs) {
            this.cardPreviewParent = prefabs.ContainsKey("cardPreview") ? prefabs["cardPreview"] : null;
            this.cardModel = new CardFactory(CardSide.face, this.cardPreviewParent);

            this.cardDescription = prefabs.ContainsKey("cardDescription") ? prefabs["cardDescription"] : null;
        }

        public void fillInfoSide(Guid deckId, Guid cardId) {
            // The preview object is named "preview-" followed by the card guid, while list entries
            // use the bare guid string.
            string transformName = $"preview-{cardId.ToString()}";
            GameObject cardObj = cardModel.getCardByCardInfo(deckId, cardId, transformName);
            cardObj.transform.parent = this.cardPreviewParent.transform;
            // Reset after reparenting so the preview sits at the slot's origin.
            cardObj.transform.localPosition = new Vector3(0, 0, 0);
            this.cardPreview = cardObj;

            string description = getDescription(deckId, cardId);
            this.cardDescription.GetComponent<Text>().text = description;
            this.cardDescription.SetActive(true);
        }

        /// <summary>
        /// Walks userInfo.decks to the deck and then to its cards. Returns null when there is no
        /// user, the deck is unknown or the card is not in that deck.
        /// </summary>
        string getDescription(Guid deckId, Guid cardId) {
            if (ClientMetadata.userInfo == null) return null;
            DRS_TYPE<Dictionary<Guid, Deck>> decksMap = ClientMetadata.userInfo.decks;

            Dictionary<Guid, Deck> decksMapRaw = decksMap.value;
            if (!decksMapRaw.ContainsKey(deckId)) return null;
            Dictionary<Guid, Deck_Card> cardsMap = decksMapRaw[deckId].cards;

            if (!cardsMap.ContainsKey(cardId)) return null;
            Deck_Card deck_Card = cardsMap[cardId];

            return deck_Card.getDescription();
        }

        /// <summary>
        /// Hides the description and destroys the current preview. The null check lets this run
        /// before any preview was ever shown, such as on the first deck load.
        /// </summary>
        public void clear() {
            this.cardDescription.SetActive(false);
            if (this.cardPreview != null) {
                Destroy(this.cardPreview);
                this.cardPreview = null;
            }
        }
    }
}
