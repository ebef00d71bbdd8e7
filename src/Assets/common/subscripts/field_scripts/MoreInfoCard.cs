/*
 * Keeps at most one enlarged card under a root object. Create builds a face-up card through
 * CardFactory, parents it to the root and places it at a fixed local offset. Destroy removes the
 * card so that a new one can be created.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using AURORS_kernel;

class MoreInfoCard : MonoBehaviour
{
    private GameObject root;
    private GameObject largeCard;

    public MoreInfoCard(Dictionary<string, GameObject> prefabs)
    {
        // If the dictionary has no "root" key, root stays null.
        root = (prefabs.ContainsKey("root")) ? prefabs["root"] : null;
        largeCard = null;
    }

    public void createMoreInfoCard(Guid deckId, Guid cardId, CardFactory_Substitute substitute)
    {
        // While a card exists, create does nothing, so call destroy before showing a different
        // card.
        if (largeCard != null) { return; }
        CardFactory cardFactory = new CardFactory(CardSide.face);
        largeCard = cardFactory.getCardByCardInfo(deckId, cardId, "moreInfoCard", substitute);
        // Parenting comes before positioning so that the offset is local to root.
        largeCard.transform.parent = root.transform;
        reviewPositionLargeCard();
    }

    public void destroyMoreInfoCard()
    {
        if (largeCard == null) { return; }
        UnityEngine.Object.Destroy(largeCard);
        largeCard = null;
    }

    private void reviewPositionLargeCard()
    {
        largeCard.transform.localPosition = new Vector3(-250, 0, 0);
    }
}
