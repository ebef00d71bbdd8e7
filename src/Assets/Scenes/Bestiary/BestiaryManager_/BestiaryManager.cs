/*
 * Static entry point for the bestiary screen. It holds one view distributor and the id of the deck
 * being browsed, and routes UI events (deck switch, card click, filter text) to the list and info
 * renderers. createObj must run first, because every other method dereferences VIEW.
 */
using Assets.Scenes.Bestiary.BestiaryManager_.VIEW;
using AURORS_kernel;
using AURORS_kernel.Deck_;
using AURORS_kernel.Deck_.Deck_Card_;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scenes.Bestiary.BestiaryManager_ {
    static class BestiaryManager {
        static BestiaryViewDistributor VIEW;

        public static Guid selectedDeckId;

        /// <summary>
        /// Builds both renderers, then shows the plants deck by default.
        /// </summary>
        public static void createObj(Dictionary<string, Dictionary<string, GameObject>> components) {
            VIEW = new BestiaryViewDistributor(components);
            selectedDeckId = ClientMetadata.plantsGuid;
            changeDeckToList("plants");
        }

        public static void showInfoByCardId(string cardId) {
            VIEW.cardInfoRender.clear();
            Guid cardGuid = new Guid(cardId);
            VIEW.cardInfoRender.fillInfoSide(selectedDeckId, cardGuid);
        }

        /// <summary>
        /// Any name other than "plants" or "undead" keeps the previous deck, but the list and info
        /// panel are still cleared and the list is redrawn.
        /// </summary>
        public static void changeDeckToList(string deckName) {
            if (deckName == null) return;
            if (deckName == "plants") selectedDeckId = ClientMetadata.plantsGuid;
            if (deckName == "undead") selectedDeckId = ClientMetadata.undeadGuid;

            VIEW.cardListRender.clear();
            VIEW.cardInfoRender.clear();

            VIEW.cardListRender.render(selectedDeckId);
        }

        public static void filterCardList(string text) {
            VIEW.cardListRender.filterList(text);
        }
    }
}
