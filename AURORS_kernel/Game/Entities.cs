/*
 * Board data. Game_Entity_Minion is a placed minion with its own entityId, a separate cardId, a
 * location with an index, an active flag, and integer damage and health. Game_Entity_Card holds
 * only cost, damage and health and carries no id of its own, so in PlayerI.cardStore the Guid key
 * is its only id.
 */
using System;

namespace AURORS_kernel.Game.Entities_ {
    public class Game_Entity_Minion {
        public Guid entityId;
        public Guid cardId;
        public ENTITY_ON_FIELD_LOCATION_TYPE location;
        public int locationIndex;
        public bool isActive;
        public int damage;
        public int health;

        public Guid getEntityId() { return entityId; }
        public Guid getCardId() { return cardId; }
        public ENTITY_ON_FIELD_LOCATION_TYPE getLocation() { return location; }
        public int getLocationIndex() { return locationIndex; }
        public bool getIsActive() { return isActive; }
        public int getDamage() { return damage; }
        public int getHealth() { return health; }
    }

    public class Game_Entity_Card {
        public int cost;
        public int damage;
        public int health;

        public int getCost() { return cost; }
        public int getDamage() { return damage; }
        public int getHealth() { return health; }
    }
}
