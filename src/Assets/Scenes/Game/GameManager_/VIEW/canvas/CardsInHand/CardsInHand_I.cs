/*
 * Draws the local player's hand face up, one object per deck card id. rerender destroys all card
 * objects and rebuilds them from newValue, taking each card id from newCardIdByDeckCardId and its
 * substitute from the supplied delegate. Each added card is fanned on an arc below the hand. Cards
 * are keyed by deck card id so removeMyCard can destroy a single card and lay out the rest again.
 */
using Assets.Scenes.Game.GameManager_.BEHAVIOR.canvas.CardsInHand;
using AURORS_kernel;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scenes.Game.GameManager_.VIEW.canvas.CardsInHand
{
    class CardsInHand_I : MonoBehaviour
    {
        GameObject hand;
        CardFactory cardModel;
        /// <summary>
        /// Keyed by deck card id; a duplicate id in newValue makes Dictionary.Add throw.
        /// </summary>
        Dictionary<Guid, GameObject> cards;




        public CardsInHand_I(Dictionary<string, GameObject> prefabs)
        {
            hand = prefabs.ContainsKey("myHand") ? prefabs["myHand"] : null;
            cardModel = new CardFactory(CardSide.face, 0.4f);
            cards = new Dictionary<Guid, GameObject>();
        }




        public void rerender(
            Guid deckId,
            FUNC__GENERIC1___GENERIC2<CardFactory_Substitute, Guid> getCardFactory_SubstituteByDeckCardId,
            List<Guid> oldValue,
            List<Guid> newValue,
            Dictionary<Guid, Guid> oldCardIdByDeckCardId,
            Dictionary<Guid, Guid> newCardIdByDeckCardId
        )
        {
            removeAll();

            foreach (Guid deckCardId in newValue)
            {
                // Returns at the first deck card id missing from the map, so the cards after it in
                // newValue are not drawn.
                if (!newCardIdByDeckCardId.ContainsKey(deckCardId))
                    return;

                Guid cardId = newCardIdByDeckCardId[deckCardId];

                // The delegate supplies the substitute passed on to the card factory for this deck
                // card.
                CardFactory_Substitute cardFactory_Substitute = getCardFactory_SubstituteByDeckCardId(deckCardId);
                addMyCard(deckId, cardId, deckCardId, cardFactory_Substitute);
            }
        }

        bool addMyCard(Guid deckId, Guid cardId, Guid deckCardId, CardFactory_Substitute substitute)
        {
            // The object name is built from MyCard and the deck card id and passed to the factory.
            string id = ID.getNewId("MyCard", deckCardId.ToString());

            GameObject card = cardModel.getCardByCardInfo<CardsInHand_I_BEHAVIOR>(deckId, cardId, id, substitute);

            card.transform.parent = hand.transform;

            Vector3 currentPosition = card.transform.localPosition;
            float cardHeight = cardModel.getHeightFull();
            // Moves the card down by half its full height, the opposite direction to the enemy
            // hand.
            card.transform.localPosition = new Vector3(currentPosition.x, (currentPosition.y - (cardHeight / 2)), currentPosition.z);

            cards.Add(deckCardId, card);

            reviewPositionMyCards();

            return true;
        }


        void removeAll()
        {
            foreach (GameObject card in cards.Values)
            {
                Destroy(card);
            }
            cards.Clear();
        }

        public void removeMyCard(Guid deckCardId)
        {
            // The indexer throws KeyNotFoundException for an id not in the hand.
            Destroy(this.cards[deckCardId]);
            cards.Remove(deckCardId);

            this.reviewPositionMyCards();
        }





        /// <summary>
        /// Same arc as the enemy hand but mirrored: the centre is 200 below the hand and y uses
        /// minus cosine, so the fan bows upward. With 2 cards the angles are 160 and 200, and the
        /// second is wrapped to -160.
        /// </summary>
        void reviewPositionMyCards()
        {
            float step = 200f;

            float initCenterAngle = 180f/1.5f;

            float stepCenterAngle = 180f/1.5f / (cards.Count + 1);

            float currentCenterAngle = initCenterAngle;


            Vector3 parentPosition = hand.transform.position;

            parentPosition.y -= step;


            bool isChangePositive = true;



            foreach (GameObject myCard in cards.Values)
            {
                currentCenterAngle += stepCenterAngle;

                // Subtracting 360 gives the same point, since sine and cosine repeat every 360
                // degrees. The wrap only matters for the sign flag, which stays false for all
                // later cards.
                if (currentCenterAngle >= 180f)
                {
                    isChangePositive = false;
                    currentCenterAngle -= 360;
                }


                Vector3 newPosition;

                newPosition.x = parentPosition.x + step * Mathf.Sin(currentCenterAngle * Mathf.Deg2Rad);
                // At 180 degrees minus cosine puts the card 200 above the centre, which is the
                // hand's own height.
                newPosition.y = parentPosition.y - step * Mathf.Cos(currentCenterAngle * Mathf.Deg2Rad);
                newPosition.z = parentPosition.z;


                myCard.transform.position = newPosition;




                double lenHipotenuza = Math.Sqrt(Math.Pow((parentPosition.x - newPosition.x), 2) + Math.Pow((parentPosition.y - newPosition.y), 2));
                double lenKatetPereche1 = Math.Sqrt(Math.Pow((parentPosition.y - newPosition.y), 2));


                float angle = (float) (90 - Math.Asin(lenKatetPereche1 / lenHipotenuza) * Mathf.Rad2Deg);

                // Cards before the 180-degree point get their tilt negated; from that point on the
                // tilt is positive.
                angle = isChangePositive ? angle * -1 : angle;


                Vector3 newRotation;

                newRotation.x = 0f;
                newRotation.y = 0f;
                newRotation.z = angle;

                myCard.transform.eulerAngles = newRotation;
            }
        }
    }
}
