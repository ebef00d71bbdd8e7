/*
 * Payload naming a minion by Guid and the field location and index it moves to.
 */
using AURORS_kernel;
using System;

namespace Assets.Scenes.Game.GameManager_.GameManager_messages_
{
    struct GameManager_message_moveMinion_struct
    {
        public Guid minionId;
        public ENTITY_ON_FIELD_LOCATION_TYPE newLocation;
        public int newLocationIndex;
    }
}
