/*
 * Draws the enemy's hand as face-down cards, using only their count. rerender destroys every card
 * and creates newValue new ones, each made by a CardFactory with CardSide.shirt and parented to
 * the hand object. After each addition the whole hand is laid out again on a fan arc around a
 * point above the hand.
 */
using AURORS_kernel;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scenes.Game.GameManager_.VIEW.canvas.CardsInHand
{
    class CardsInHand_Enemy : MonoBehaviour
    {
        GameObject hand;
        CardFactory cardModel;
        /// <summary>
        /// Card objects in creation order, which is the order the layout visits them.
        /// </summary>
        List<GameObject> cards;





        public CardsInHand_Enemy(Dictionary<string, GameObject> prefabs)
        {
            hand = prefabs.ContainsKey("enemyHand") ? prefabs["enemyHand"] : null;
            cardModel = new CardFactory(CardSide.shirt, 0.4f);
            cards = new List<GameObject>();
        }

        /// <summary>
        /// The hand is rebuilt from scratch with newValue cards; 3 creates cards named from indices
        /// 0, 1 and 2, and 0 leaves the hand empty.
        /// </summary>
        public void rerender(int oldValue, int newValue)
        {
            this.removeAll();

            for (int index = 0; index < newValue; index += 1)
            {
                this.addOne(Convert.ToString(index));
            }
        }


        void addOne(string cardIndex)
        {
            // Dummy ids and a null substitute, since a card back needs no card data.
            GameObject card = cardModel.getCardByCardInfo(ID.dummyGuid, ID.dummyGuid, "", null);

            string id = ID.getNewId("EnemyCard", cardIndex);
            card.name = id;

            card.transform.parent = hand.transform;

            Vector3 currentPosition = card.transform.localPosition;
            // Shifts the card up by half its height from its local start.
            card.transform.localPosition = new Vector3(currentPosition.x, (currentPosition.y + (cardModel.getHeight() / 2)), currentPosition.z);
            card.transform.localRotation = new Quaternion(0f, 0f, 180f, 0f);


            cards.Add(card);


            // Layout runs after every addition, so building n cards lays them out n times, and
            // only the last pass sets the final positions.
            this.reviewPositionEnemyCards();
        }


        void removeAll()
        {
            foreach (GameObject card in cards)
            {
                Destroy(card);
            }
            cards.Clear();
        }



        /// <summary>
        /// Places each card on a circle of radius 200 around a centre 200 units above the hand.
        /// Angles start at 120 degrees and advance 120/(n+1) per card; with 2 cards they are 160
        /// and 200.
        /// </summary>
        void reviewPositionEnemyCards()
        {
            float step = 200f;

            float initCenterAngle = 180f/1.5f;

            float stepCenterAngle = 180f/1.5f / (cards.Count + 1);

            float currentCenterAngle = initCenterAngle;


            Vector3 parentPosition = hand.transform.position;

            parentPosition.y += step;


            bool isChangePositive = false;



            foreach (GameObject enemyCard in cards)
            {
                currentCenterAngle += stepCenterAngle;

                // Once the angle reaches 180, the tilt sign flips for this card and every later
                // one, mirroring the fan across its vertical axis.
                if (currentCenterAngle >= 180f)
                    isChangePositive = true;


                Vector3 newPosition;

                // Sine gives the horizontal offset and cosine the vertical; at 180 degrees the
                // card sits directly below the centre, at the hand's own height.
                newPosition.x = parentPosition.x + step * Mathf.Sin(currentCenterAngle * Mathf.Deg2Rad);
                newPosition.y = parentPosition.y + step * Mathf.Cos(currentCenterAngle * Mathf.Deg2Rad);
                newPosition.z = parentPosition.z;


                enemyCard.transform.position = newPosition;





                // The tilt is the angle between the centre-to-card line and the vertical: 90 minus
                // the asin of vertical leg over radius. At 160 degrees the leg is about 188 of
                // 200, asin is 70, so the tilt is 20.
                double lenHipotenuza = Math.Sqrt(Math.Pow((parentPosition.x - newPosition.x), 2) + Math.Pow((parentPosition.y - newPosition.y), 2));
                double lenKatetPereche1 = Math.Sqrt(Math.Pow((parentPosition.y - newPosition.y), 2));


                float angle = (float) (90 - Math.Asin(lenKatetPereche1 / lenHipotenuza) * Mathf.Rad2Deg);

                angle = isChangePositive ? angle * -1 : angle;


                Vector3 newRotation;

                newRotation.x = 0f;
                newRotation.y = 0f;
                // Adding 180 keeps the card upside down while applying the tilt.
                newRotation.z = 180f + angle;

                enemyCard.transform.eulerAngles = newRotation;
            }
        }
    }
}
