/*
 * Message types for login, registration, matchmaking and game moves, all made of fields only.
 * GAME_message carries the user, source and operation type, and its four subclasses add one move's
 * data. MESSAGE pairs an ERROR or SUCCESS type with a description.
 */
using System;
using System.Collections.Generic;
using AURORS_kernel.Deck_;
using AURORS_kernel.Game;

namespace AURORS_kernel {
    public class MESSAGE {
        public MESSAGE_TYPE type;
        public string description;
    }

    public class AUTHORIZATION_Input {
        public string login;
        public string password;
        public string version;
    }

    public class AUTHORIZATION_Output {
        public MESSAGE message;
        public UserInfo userInfo;
    }

    public class REGISTRATION_Input {
        public string nick;
        public string login;
        public string password;
        public string firstName;
        public string lastName;
    }

    public class REGISTRATION_Output {
        public MESSAGE message;
    }

    public class UserInfo {
        public Guid guid;
        public DRS_TYPE<Dictionary<Guid, Deck>> decks;
    }

    /// <summary>
    /// Pairs a payload in value, such as the decks of UserInfo, with a string-to-string
    /// creatureTypeDisplayNameMap.
    /// </summary>
    public class DRS_TYPE<T> {
        public T value;
        public Dictionary<string, string> creatureTypeDisplayNameMap;
    }

    public class MATCHMAKING {
        public Guid userId;
        public WEB_SOCKET_WHEREFROM_TYPE wherefromType;
        public MATCHMAKING_OPERATION_TYPE operationType;
        public Guid deckId;
        public Guid enemyId;
        public GameToClient firstGameToClient;
    }

    public class GAME_message {
        public Guid userId;
        public WEB_SOCKET_WHEREFROM_TYPE wherefromType;
        /// <summary>
        /// Each subclass below matches a GAME_OPERATION_TYPE member by name. Nothing here sets
        /// operationType from the subclass, so whoever builds the message fills it in.
        /// </summary>
        public GAME_OPERATION_TYPE operationType;
    }

    public class GAME_changePhase : GAME_message {
        public GAME_PHASE_TYPE phaseNow;
    }

    public class GAME_moveMinion : GAME_message {
        public Guid minionId;
        public ENTITY_ON_FIELD_LOCATION_TYPE newLocation;
        public int newLocationIndex;
    }

    public class GAME_playCard : GAME_message {
        public Guid deckCardId;
        public ENTITY_ON_FIELD_LOCATION_TYPE field_location;
        public int field_locationIndex;
    }

    public class GAME_selectMinion : GAME_message {
        public Guid minionId;
    }
}
