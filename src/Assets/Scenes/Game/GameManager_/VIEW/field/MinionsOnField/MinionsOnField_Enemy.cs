/*
 * Shows the enemy's minions as 3D figures in the negative-z rows of the board. rerender destroys
 * every figure and, for each Game_Entity_Minion in newValue, looks up its deck card through
 * ClientMetadata to get the avatar. It builds a MinionOnFieldStruct and hands it to addOne, which
 * instantiates the figure prefab under the root container, fills it through
 * MinionOnField_MinionFactory and places it by location and index. Figures are kept by entity id
 * so reviewSelectedMinion can toggle each one's activeIndicator child.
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
    class MinionsOnField_Enemy : MonoBehaviour
    {
        MinionOnField_MinionFactory minionFactory;

        GameObject rootContainer;
        GameObject figure;

        /// <summary>
        /// Entity id to figure; filled only by addOne and emptied by removeAll.
        /// </summary>
        Dictionary<Guid, GameObject> minions = new Dictionary<Guid, GameObject>();



        public MinionsOnField_Enemy(Dictionary<string, GameObject> prefabs)
        {
            minionFactory = new MinionOnField_MinionFactory();

            rootContainer = prefabs.ContainsKey("root") ? prefabs["root"] : null;
            figure = prefabs.ContainsKey("figure") ? prefabs["figure"] : null;
        }

        /// <summary>
        /// Rows run along x from 6.65 toward lower x in steps of 2.2; camp index 2 gives x 6.65 -
        /// 4.4 = 2.25 at z -4.7. Enemy rows use negative z, mirroring the local player's rows.
        /// </summary>
        Vector3 getNewPositionCoordinate(ENTITY_ON_FIELD_LOCATION_TYPE location, int locationIndex)
        {
            /*Coordinate of first tile enemy minions*/
            Vector3 firstTile_MinionsEnemy = new Vector3(6.65f, 0.03f, -4.7f);

            /*Coordinate of first tile enemy protectors*/
            Vector3 firstTile_ProtectorsEnemy = new Vector3(6.65f, 0.03f, -1.9f);


            float step = 2.2f;
            float currentLocation = locationIndex * step;


            switch (location)
            {
                case ENTITY_ON_FIELD_LOCATION_TYPE.camp:
                    return new Vector3(firstTile_MinionsEnemy.x - currentLocation, firstTile_MinionsEnemy.y, firstTile_MinionsEnemy.z);

                case ENTITY_ON_FIELD_LOCATION_TYPE.portal:
                    return new Vector3(firstTile_ProtectorsEnemy.x - currentLocation, firstTile_ProtectorsEnemy.y, firstTile_ProtectorsEnemy.z);
            }

            // Any location other than camp or portal puts the figure at the origin.
            return new Vector3(0f, 0f, 0f);
        }

        public void addOne(Guid minionId, MinionOnFieldStruct minionOnFieldStruct)
        {
            // Created at the origin; the real position is set after fill.
            GameObject newObj = Instantiate(figure, new Vector3(0f, 0f, 0f), Quaternion.identity);

            newObj.transform.SetParent(rootContainer.transform);



            string id = ID.getNewId("EnemyMinion", minionId.ToString());
            minionFactory.fill(newObj, id, minionOnFieldStruct);



            newObj.transform.position = getNewPositionCoordinate(minionOnFieldStruct.location, minionOnFieldStruct.locationIndex);



            // Add throws if the id is already present; rerender clears the map first, so a rebuild
            // never hits this.
            this.minions.Add(minionId, newObj);
        }

        public void removeAll()
        {
            foreach (GameObject minion in this.minions.Values)
            {
                Destroy(minion);
            }

            this.minions.Clear();
        }


        /// <summary>
        /// Only the figure whose id equals newValue shows its indicator; an id not in the map hides
        /// all of them.
        /// </summary>
        public void reviewSelectedMinion(Guid oldValue, Guid newValue)
        {
            foreach (Guid minionId in minions.Keys)
            {
                minions[minionId].transform.Find("activeIndicator").gameObject.SetActive(minionId == newValue);
            }
        }

        /// <summary>
        /// The whole side is rebuilt from newValue, and deckId must be the deck the minions' card
        /// ids belong to, since it is used for the avatar lookup.
        /// </summary>
        public void rerender(Guid deckId, Dictionary<Guid, Game_Entity_Minion> oldValue, Dictionary<Guid, Game_Entity_Minion> newValue)
        {
            removeAll();

            foreach (Game_Entity_Minion entity in newValue.Values)
            {
                Guid cardId = entity.getCardId();
                Guid entityId = entity.getEntityId();

                Deck_Card card = ClientMetadata.getCardByDeckIdCardId(deckId, cardId);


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

                addOne(entityId, minionOnFieldStruct);
            }
        }
    }
}
