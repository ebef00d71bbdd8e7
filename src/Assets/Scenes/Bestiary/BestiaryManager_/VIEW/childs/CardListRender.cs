/*
 * Fills the bestiary list with one card object per card in a deck and filters those objects by
 * their displayed name. render only appends to cardsInList, so callers clear first; otherwise
 * switching decks would stack both decks' cards. Each object is named with its card guid, which
 * the click handler later reads back as the card id.
 */
using AURORS_kernel;
using AURORS_kernel.Deck_;
using AURORS_kernel.Deck_.Deck_Card_;
using Assets.Scenes.Bestiary.components.card;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scenes.Bestiary.BestiaryManager_.VIEW.childs {
    public class CardListRender : MonoBehaviour {
        GameObject cardListContent;
        CardFactory cardModel;

        List<GameObject> cardsInList;

        public CardListRender(Dictionary<string, GameObject> components) {
            this.cardListContent = components.ContainsKey("cardListContent") ? components["cardListContent"] : null;
            this.cardModel = new CardFactory(CardSide.face, 0.4f);
            this.cardsInList = new List<GameObject>();
        }

        public void render(Guid deckId) {
            // A missing user or deck makes getCardIds return null, which becomes an empty loop and
            // leaves the list empty.
            foreach (Guid cardId in getCardIds(deckId) ?? new List<Guid>()) {
                // The name must be the bare guid string: CardBehavior passes the object's name to
                // showInfoByCardId, which parses it with new Guid.
                string transformName = cardId.ToString();
                GameObject cardObj = cardModel.getCardByCardInfo<CardBehavior>(deckId, cardId, transformName);
                cardObj.transform.parent = this.cardListContent.transform;
                this.cardsInList.Add(cardObj);
            }
        }

        List<Guid> getCardIds(Guid deckId) {
            if (ClientMetadata.userInfo == null) return null;
            DRS_TYPE<Dictionary<Guid,Deck>> decksMap = ClientMetadata.userInfo.decks;

            Dictionary<Guid, Deck> decksMapRaw = decksMap.value;
            if (!decksMapRaw.ContainsKey(deckId)) return null;
            Dictionary<Guid, Deck_Card> cardsMap = decksMapRaw[deckId].cards;

            // Entries appear in the cards dictionary's key order.
            return cardsMap.Keys.ToList();    
        }

        public void clear() {
            foreach (GameObject cardObj in this.cardsInList) {
                Destroy(cardObj);
            }
            this.cardsInList.Clear();
        }

        /// <summary>
        /// Empty text shows every entry. Otherwise an entry stays visible only if its "name"
        /// child's text contains the filter, ignoring case; for example, "ros" keeps "Rose" and
        /// hides "Oak".
        /// </summary>
        public void filterList(string filterValue) {
            if (filterValue.Equals("")) {
                foreach(GameObject cardObj in this.cardsInList) {
                    cardObj.SetActive(true);
                }
                return;
            }

            foreach (GameObject cardObj in this.cardsInList) {
                bool isEquals = cardObj.transform.Find("name").gameObject.GetComponent<Text>().text.ToLower().Contains(filterValue.ToLower());
                cardObj.SetActive(isEquals);
            }
        }
    }
}
