/*
 * Payload naming a deck card by Guid and the field location and index where it is played.
 */
using System;
using AURORS_kernel;

namespace Assets.Scenes.Game.GameManager_.GameManager_messages_
{
    struct GameManager_message_playCard_struct
    {
        public Guid deckCardId;
        public ENTITY_ON_FIELD_LOCATION_TYPE location;
        public int locationIndex;
    }
}
