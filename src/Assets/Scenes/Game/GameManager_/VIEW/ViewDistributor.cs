/*
 * Builds every view component of the game scene from one two-level prefab map and exposes them as
 * public fields. The constructor looks up each component's group under a fixed key and passes that
 * group's dictionary to the component's constructor. A missing key gives an empty dictionary
 * instead of an exception. The component is still created, and for the components shown here each
 * object it looks up in that group is then null.
 */
using UnityEngine;
using System.Collections.Generic;

using FIELD_I = Assets.Scenes.Game.GameManager_.VIEW.field.MinionsOnField.MinionsOnField_I;
using FIELD_Enemy = Assets.Scenes.Game.GameManager_.VIEW.field.MinionsOnField.MinionsOnField_Enemy;

using CARDS_I = Assets.Scenes.Game.GameManager_.VIEW.canvas.CardsInHand.CardsInHand_I;
using CARDS_Enemy = Assets.Scenes.Game.GameManager_.VIEW.canvas.CardsInHand.CardsInHand_Enemy;

using CONTROL = Assets.Scenes.Game.GameManager_.VIEW.canvas.Controls.PhaseButton_VIEW;


namespace Assets.Scenes.Game.GameManager_.VIEW
{
    /// <summary>
    /// Groups the scene's view components; createObj makes one instance and shares it with the
    /// state machine.
    /// </summary>
    class ViewDistributor
    {
        /// <summary>
        /// Board tile display; GameManager calls showTiles and hidingTiles on it.
        /// </summary>
        public FieldElements field;

        /// <summary>
        /// Minion figures for each side, rebuilt from state snapshots.
        /// </summary>
        public FIELD_I minionsOnField_I;
        public FIELD_Enemy minionsOnField_Enemy;


        public CanvasElements canvas;

        /// <summary>
        /// Hand views: face-up cards for the local player and card backs for the enemy.
        /// </summary>
        public CARDS_I cardsInHand_I;
        public CARDS_Enemy cardsInHand_Enemy;

        /// <summary>
        /// Popup that GameManager's more-info methods create and destroy.
        /// </summary>
        public MoreInfoCard moreInfoCard;


        public CONTROL phaseButton_VIEW;


        public ViewDistributor(Dictionary<string, Dictionary<string, GameObject>> prefabs)
        {
            // ====================== FIELD ======================

            Dictionary<string, GameObject> fieldElements = prefabs.ContainsKey("fieldElements") ? prefabs["fieldElements"] : new Dictionary<string, GameObject>();
            field = new FieldElements(fieldElements);



            // Each minion view reads the keys root and figure from its own group, so the two sides
            // can use separate containers and prefabs.
            Dictionary<string, GameObject> minionsOnField_I = prefabs.ContainsKey("MinionsOnField_I") ? prefabs["MinionsOnField_I"] : new Dictionary<string, GameObject>();
            this.minionsOnField_I = new FIELD_I(minionsOnField_I);

            Dictionary<string, GameObject> minionsOnField_Enemy = prefabs.ContainsKey("MinionsOnField_Enemy") ? prefabs["MinionsOnField_Enemy"] : new Dictionary<string, GameObject>();
            this.minionsOnField_Enemy = new FIELD_Enemy(minionsOnField_Enemy);


            // ====================== CANVAS ======================

            Dictionary<string, GameObject> canvasElements = prefabs.ContainsKey("canvasElements") ? prefabs["canvasElements"] : new Dictionary<string, GameObject>();
            this.canvas = new CanvasElements(canvasElements);


            Dictionary<string, GameObject> phaseButton_VIEW = prefabs.ContainsKey("PhaseButton_VIEW") ? prefabs["PhaseButton_VIEW"] : new Dictionary<string, GameObject>();
            this.phaseButton_VIEW = new CONTROL(phaseButton_VIEW);




            Dictionary<string, GameObject> cardsInHand_I = prefabs.ContainsKey("CardsInHand_I") ? prefabs["CardsInHand_I"] : new Dictionary<string, GameObject>();
            this.cardsInHand_I = new CARDS_I(cardsInHand_I);

            Dictionary<string, GameObject> cardsInHand_Enemy = prefabs.ContainsKey("CardsInHand_Enemy") ? prefabs["CardsInHand_Enemy"] : new Dictionary<string, GameObject>();
            this.cardsInHand_Enemy = new CARDS_Enemy(cardsInHand_Enemy);

            Dictionary<string, GameObject> moreInfoCard = prefabs.ContainsKey("moreInfoCard") ? prefabs["moreInfoCard"] : new Dictionary<string, GameObject>();
            this.moreInfoCard = new MoreInfoCard(moreInfoCard);
        }
    }
}
