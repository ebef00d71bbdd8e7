/*
 * Player state. Player holds health, money, phase, the minions on the field keyed by Guid and the
 * selected minion's Guid. PlayerI adds the hand as a list of Guids, a Guid-to-Guid map and
 * Game_Entity_Card entries by Guid, while PlayerEnemy keeps only a deck id and a hand count. The
 * collections are created with each object, so a new player has them empty rather than null. The
 * getters return those same live collections, so edits made through them change the player.
 */
using System;
using System.Collections.Generic;
using AURORS_kernel.Game.Entities_;

namespace AURORS_kernel.Game.Players {
    public class Player {
        public int health;
        public int money;
        public GAME_PHASE_TYPE phase;
        public Dictionary<Guid, Game_Entity_Minion> minionsOnField = new Dictionary<Guid, Game_Entity_Minion>();
        public Guid selectedMinionId;

        public int getHealth() { return health; }
        public int getMoney() { return money; }
        public GAME_PHASE_TYPE getPhase() { return phase; }
        public Dictionary<Guid, Game_Entity_Minion> getMinionsOnField() { return minionsOnField; }
        public Guid getSelectedMinionId() { return selectedMinionId; }
    }
}

namespace AURORS_kernel.Game.Players.PlayerI_ {
    public class PlayerI : Player {
        public List<Guid> handCards = new List<Guid>();
        public Dictionary<Guid, Guid> cardIdByDeckCardId = new Dictionary<Guid, Guid>();
        public Dictionary<Guid, Game_Entity_Card> cardStore = new Dictionary<Guid, Game_Entity_Card>();

        public List<Guid> getHandCards() { return handCards; }
        public Dictionary<Guid, Guid> getCardIdByDeckCardId() { return cardIdByDeckCardId; }
        public Dictionary<Guid, Game_Entity_Card> getCardStore() { return cardStore; }
    }
}

namespace AURORS_kernel.Game.Players.PlayerEnemy_ {
    public class PlayerEnemy : Player {
        public Guid selectedDeckId;
        public int handCardsCount;

        public Guid getSelectedDeckId() { return selectedDeckId; }
        public int getHandCardsCount() { return handCardsCount; }
    }
}
