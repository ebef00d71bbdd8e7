/*
 * One deck card's data: eight string fields and a list of activity types, each returned by a
 * getter as stored, with no parsing. Damage, health and prices stay text here, while
 * Game_Entity_Card keeps cost, damage and health as ints.
 */
using System.Collections.Generic;

namespace AURORS_kernel.Deck_.Deck_Card_ {
    public class Deck_Card {
        public string avatarName;
        public string displayName;
        public string prices;
        public string descriptionBehavior;
        public string description;
        public string damage;
        public string health;
        public string type;
        public List<string> activityTypes;

        public string getAvatarName() { return avatarName; }
        public string getDisplayName() { return displayName; }
        public string getPrices() { return prices; }
        public string getDescriptionBehavior() { return descriptionBehavior; }
        public string getDescription() { return description; }
        public string getDamage() { return damage; }
        public string getHealth() { return health; }
        public string getType() { return type; }
        public List<string> getActivityTypes() { return activityTypes; }
    }
}
