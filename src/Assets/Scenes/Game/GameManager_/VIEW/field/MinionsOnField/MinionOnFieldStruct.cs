/*
 * Display state for a field minion: avatar, location and index, active flag, damage, health and a
 * behaviour script Type.
 */
using AURORS_kernel;
using System;
using UnityEngine;

namespace Assets.Scenes.Game.GameManager_.VIEW.field.MinionsOnField
{
    public struct MinionOnFieldStruct
    {
        public string avatarName;
        public ENTITY_ON_FIELD_LOCATION_TYPE location;
        public int locationIndex;
        public bool isActive;
        public int damage;
        public int health;
        public Type scriptBEHAVIOR;
    }
}
