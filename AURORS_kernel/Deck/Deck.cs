/*
 * Plain data for a deck: display strings in Deck_Info, an avatar string in Deck_Hero, Deck_Card
 * entries keyed by Guid and an int per Guid in cardCountMapById. The getters return each field as
 * stored.
 */
using System;
using System.Collections.Generic;
using AURORS_kernel.Deck_.Deck_Card_;
using AURORS_kernel.Deck_.Deck_Hero_;

namespace AURORS_kernel.Deck_ {
    public class Deck {
        public Deck_Info info;
        public Deck_Hero hero;
        public Dictionary<Guid, Deck_Card> cards;
        public Dictionary<Guid, int> cardCountMapById;
    }

    public class Deck_Info {
        public string colorBackground;
        public string iconName;
        public string spellDisplayName;

        public string getColorBackground() { return colorBackground; }
        public string getIconName() { return iconName; }
        public string getSpellDisplayName() { return spellDisplayName; }
    }
}

namespace AURORS_kernel.Deck_.Deck_Hero_ {
    public class Deck_Hero {
        public string avatar;

        public string getAvatar() { return avatar; }
    }
}
