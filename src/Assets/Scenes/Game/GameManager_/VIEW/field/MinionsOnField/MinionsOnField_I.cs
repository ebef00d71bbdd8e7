/*
 * Shows the local player's minions as 3D figures in the positive-z rows, built the same way as the
 * enemy view: rerender clears everything and calls addOne per entity. It also has moveMinion and
 * removeOne, which change a single figure without a rebuild. GameManager.moveMinion uses
 * moveMinion to reposition the selected figure before the move request is sent.
 */
using Assets.Scenes.Game.GameManager_.BEHAVIOR.field;
using AURORS_kernel;
using AURORS_kernel.Deck_.Deck_Card_;
using AURORS_kernel.Game.Entities_;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scenes.Game.GameManager_.VIEW.field.MinionsOnField
{
    class MinionsOnField_I : MonoBehaviour
    {
        MinionOnField_MinionFactory minionFactory;

        GameObject rootContainer;
        GameObject figure;

        /// <summary>
        /// Entity id to figure; addOne adds entries, removeOne and removeAll take them out.
        /// </summary>
        Dictionary<Guid, GameObject> minions = new Dictionary<Guid, GameObject>();



        public MinionsOnField_I(Dictionary<string, GameObject> prefabs)
        {
            minionFactory = new MinionOnField_MinionFactory();

            rootContainer = prefabs.ContainsKey("root") ? prefabs["root"] : null;
            figure = prefabs.ContainsKey("figure") ? prefabs["figure"] : null;
        }

        /// <summary>
        /// Camp row at z 4.7 and portal row at z 1.9, each starting at x 6.65 and stepping -2.2 per
        /// index; portal index 1 is at x 4.45.
        /// </summary>
        Vector3 getNewPositionCoordinate(ENTITY_ON_FIELD_LOCATION_TYPE location, int locationIndex)
        {
            /*Coordinate of first tile my minions*/
            Vector3 firstTile_MinionsI = new Vector3(6.65f, 0.03f, 4.7f);

            /*Coordinate of first tile my protectors*/
            Vector3 firstTile_ProtectorsI = new Vector3(6.65f, 0.03f, 1.9f);


            float step = 2.2f;
            float currentLocation = locationIndex * step;


            switch (location)
            {
                case ENTITY_ON_FIELD_LOCATION_TYPE.camp:
                    return new Vector3(firstTile_MinionsI.x - currentLocation, firstTile_MinionsI.y, firstTile_MinionsI.z);

                case ENTITY_ON_FIELD_LOCATION_TYPE.portal:
                    return new Vector3(firstTile_ProtectorsI.x - currentLocation, firstTile_ProtectorsI.y, firstTile_ProtectorsI.z);
            }

            // Locations other than camp and portal, such as none, map to the origin.
            return new Vector3(0f, 0f, 0f);
        }

        public void addOne(Guid minionId, MinionOnFieldStruct minionOnFieldStruct)
        {
            GameObject newObj = Instantiate(figure, new Vector3(0f, 0f, 0f), Quaternion.identity);

            // SetParent keeps the world position by default, so the figure stays at the origin
            // until its position is set below.
            newObj.transform.SetParent(rootContainer.transform);



            string id = ID.getNewId("MyMinion", minionId.ToString());
            minionFactory.fill(newObj, id, minionOnFieldStruct);



            newObj.transform.position = getNewPositionCoordinate(minionOnFieldStruct.location, minionOnFieldStruct.locationIndex);



            this.minions.Add(minionId, newObj);
        }

        /// <summary>
        /// Unknown ids are ignored, unlike CardsInHand_I.removeMyCard, which throws.
        /// </summary>
        public void removeOne(Guid minionId)
        {
            if (!this.minions.ContainsKey(minionId))
                return;

            Destroy(this.minions[minionId]);
            this.minions.Remove(minionId);
        }

        void removeAll()
        {
            foreach (GameObject minion in this.minions.Values)
            {
                Destroy(minion);
            }

            this.minions.Clear();
        }


        /// <summary>
        /// Moves only the figure; the next rerender replaces it with one placed from the snapshot's
        /// location.
        /// </summary>
        public void moveMinion(Guid minionId, ENTITY_ON_FIELD_LOCATION_TYPE location, int locationIndex)
        {
            if (!this.minions.ContainsKey(minionId))
                return;

            this.minions[minionId].transform.position = getNewPositionCoordinate(location, locationIndex);
        }

        /// <summary>
        /// Only the figure whose id equals newValue shows its indicator, so passing ID.dummyGuid
        /// clears them when no figure has that id.
        /// </summary>
        public void reviewSelectedMinion(Guid oldValue, Guid newValue)
        {
            foreach (Guid minionId in minions.Keys)
            {
                GameObject indicator = minions[minionId].transform.Find("activeIndicator").gameObject;
                indicator.SetActive(minionId == newValue);
            }
        }

        public void rerender(Guid deckId, Dictionary<Guid, Game_Entity_Minion> oldValue, Dictionary<Guid, Game_Entity_Minion> newValue)
        {
            removeAll();

            foreach (Game_Entity_Minion entity in newValue.Values)
            {
                // The avatar comes from the deck card, while every other field of the struct is
                // copied from the entity.
                Deck_Card card = ClientMetadata.getCardByDeckIdCardId(deckId, entity.getCardId());


                MinionOnFieldStruct minionOnFieldStruct = new MinionOnFieldStruct()
                {
                    avatarName = card.getAvatarName(),

                    locationIndex = entity.getLocationIndex(),
                    location = entity.getLocation(),
                    isActive = entity.getIsActive(),

                    damage = entity.getDamage(),
                    health = entity.getHealth(),

                    scriptBEHAVIOR = typeof(MinionOnField_BEHAVIOR)
                };

                addOne(entity.getEntityId(), minionOnFieldStruct);
            }
        }
    }
}
