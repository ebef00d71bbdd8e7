/*
 * Splits the scene's nested component map into one map per renderer and builds the card list and
 * card info renderers from them. A missing "CardListRender" or "CardInfoRender" key yields an
 * empty map, so that renderer is still constructed but its GameObject fields stay null.
 */
using Assets.Scenes.Bestiary.BestiaryManager_.VIEW.childs;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scenes.Bestiary.BestiaryManager_.VIEW {
    class BestiaryViewDistributor {
        public CardListRender cardListRender;
        public CardInfoRender cardInfoRender;

        public BestiaryViewDistributor(Dictionary<string, Dictionary<string, GameObject>> components) {
            Dictionary<string, GameObject> cardListRenderComponents = components.ContainsKey("CardListRender") ? components["CardListRender"] : new Dictionary<string, GameObject>();
            this.cardListRender = new CardListRender(cardListRenderComponents);

            Dictionary<string, GameObject> cardInfoRenderComponents = components.ContainsKey("CardInfoRender") ? components["CardInfoRender"] : new Dictionary<string, GameObject>();
            this.cardInfoRender = new CardInfoRender(cardInfoRenderComponents);
        }
    }
}
