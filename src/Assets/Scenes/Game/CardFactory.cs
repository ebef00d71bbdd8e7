/*
 * Builds Unity card GameObjects from a hidden template prefab loaded for one card side, the shirt
 * or the face. Each constructor loads the template and sets base sizes. It then scales those
 * sizes, the template's RectTransform and, for the face side, its font sizes, by a given factor,
 * by a factor fitted to a parent's rect, or by 1. Each getCardByCardInfo call clones the scaled
 * template. Shirt cards only get a name, while face cards are filled from deck and card data
 * looked up in ClientMetadata, with optional substitute cost, damage and health. Scaling must
 * finish before cards are made, because each clone copies the template as it stands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using AURORS_kernel.Deck_;
using AURORS_kernel.Deck_.Deck_Card_;

public class CardFactory
{
    /// <summary>
    /// Cost strings are split on this character and the second token is shown, see fillCardData.
    /// </summary>
    private const char defaultCostSeparator = ' ';
    /// <summary>
    /// Prefab instance created once per factory and kept inactive; every card is a clone of it, so
    /// the constructor's changes to it reach all cards.
    /// </summary>
    private GameObject template;
    /// <summary>
    /// Chooses which prefab is loaded and whether cards are filled with data.
    /// </summary>
    private CardSide side;
    /// <summary>
    /// Base card size after scaling; for the face side this is the inner size, and the outer size
    /// is kept in widthFull and heightFull.
    /// </summary>
    private float width;
    private float height;
    /// <summary>
    /// Outer card size; for the shirt side it is copied from the unscaled width and height and is
    /// not scaled afterwards, so it stays 252 by 426.
    /// </summary>
    private float widthFull;
    private float heightFull;

    public CardFactory(CardSide side)
    {
        constructor_setDefaultProperities(side);
        // Returns with the template at its prefab size if any size is zero, skipping the scaling
        // step.
        if (width == 0 || height == 0 || widthFull == 0 || heightFull == 0)
        {
            return;
        }

        float scale = 1;
        constructor_correctPropertiesAndTemplate(side, scale);
    }

    public CardFactory(CardSide side, GameObject parent)
    {
        constructor_setDefaultProperities(side);
        if (width == 0 || height == 0 || widthFull == 0 || heightFull == 0)
        {
            return;
        }

        // Face cards are fitted by their full size, shirt cards by their base size, and each axis
        // gets its own ratio to the parent rect.
        float parentHeight = parent.GetComponent<RectTransform>().rect.height;
        float cardHeight = side == CardSide.face ? heightFull : height;
        float scaleHeight = parentHeight / cardHeight;

        float parentWidth = parent.GetComponent<RectTransform>().rect.width;
        float cardWidth = side == CardSide.face ? widthFull : width;
        float scaleWidth = parentWidth / cardWidth;

        // The smaller ratio wins so the card fits on both axes: a face card in a 200 by 300 parent
        // gets 300/456 ≈ 0.658 and 200/312 ≈ 0.641, so 0.641 is used.
        float scale = scaleHeight < scaleWidth ? scaleHeight : scaleWidth;
        constructor_correctPropertiesAndTemplate(side, scale);
    }

    public CardFactory(CardSide side, float scale)
    {
        // Uses the given factor directly, without the zero-size check the other constructors make.
        constructor_setDefaultProperities(side);
        constructor_correctPropertiesAndTemplate(side, scale);
    }

    private void constructor_setDefaultProperities(CardSide side)
    {
        // Base size in template units; face cards also get a larger full size below.
        width = 252;
        height = 426;

        string pathToTemplate = side == CardSide.shirt ? "Prefabs/CardTemplate/CardTemplate_Shirt" : "Prefabs/CardTemplate/CardTemplate_Face";
        // Resources.Load resolves the path inside a Resources folder; the instance is deactivated
        // so the template itself is not shown in the scene.
        template = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(pathToTemplate));
        template.SetActive(false);

        this.side = side;

        if (side == CardSide.shirt)
        {
            widthFull = width;
            heightFull = height;

            return;
        }
        if (side == CardSide.face)
        {
            widthFull = 312;
            heightFull = 456;

            return;
        }
    }

    private void constructor_correctPropertiesAndTemplate(CardSide side, float scale)
    {
        // The float overload rounds to two decimals: 252 at scale 0.5 gives 126, and at 0.641
        // gives 161.53.
        width = getResultOfScaling(width, scale);
        height = getResultOfScaling(height, scale);

        RectTransform cardRectTransform = template.GetComponent<RectTransform>();
        // The template's RectTransform takes the scaled base size, so every clone inherits it.
        cardRectTransform.sizeDelta = new Vector2(width, height);
        
        if (side == CardSide.shirt)
        {
            return;
        }
        if (side == CardSide.face)
        {
            // Face-only children are found by name, so the face prefab must contain name,
            // price/text, activityType, damage/text, health/text and description/text.
            widthFull = getResultOfScaling(widthFull, scale);
            heightFull = getResultOfScaling(heightFull, scale);

            Text name = template.transform.Find("name").gameObject.GetComponent<Text>();
            // Font sizes are ints and the int overload truncates: 25 at scale 0.5 gives 12.
            name.fontSize = getResultOfScaling(name.fontSize, scale);

            Text price = template.transform.Find("price").gameObject.transform.Find("text").gameObject.GetComponent<Text>();
            price.fontSize = getResultOfScaling(price.fontSize, scale);

            Text activityType = template.transform.Find("activityType").gameObject.GetComponent<Text>();
            activityType.fontSize = getResultOfScaling(activityType.fontSize, scale);

            Text damage = template.transform.Find("damage").gameObject.transform.Find("text").gameObject.GetComponent<Text>();
            damage.fontSize = getResultOfScaling(damage.fontSize, scale);

            Text health = template.transform.Find("health").gameObject.transform.Find("text").gameObject.GetComponent<Text>();
            health.fontSize = getResultOfScaling(health.fontSize, scale);

            Text description = template.transform.Find("description").gameObject.transform.Find("text").gameObject.GetComponent<Text>();
            description.fontSize = getResultOfScaling(description.fontSize, scale);

            return;
        }
    }

    public float getWidth()
    {
        return width;
    }

    public float getHeight()
    {
        return height;
    }

    public float getWidthFull()
    {
        return widthFull;
    }

    public float getHeightFull()
    {
        return heightFull;
    }

    private int getResultOfScaling(int number, float scale)
    {
        // The cast truncates toward zero rather than rounding.
        return (int)(number * scale);
    }

    private float getResultOfScaling(float number, float scale)
    {
        // Rounds to two decimals with halves away from zero, then converts back to float.
        return ((float)Math.Round(number * scale, 2, MidpointRounding.AwayFromZero));
    }

    /// <summary>
    /// Fills a card and then attaches a component of the type argument, which must be a Component
    /// type for AddComponent to accept it at runtime.
    /// </summary>
    public GameObject getCardByCardInfo<BehaviorScript>(Guid deckId, Guid cardId, string gameObjectName, CardFactory_Substitute substitute = null)
    {
        GameObject filledCardTemplate = getFilledCardTemplate(deckId, cardId, gameObjectName, substitute);
        filledCardTemplate.AddComponent(typeof(BehaviorScript));
        return filledCardTemplate;
    }

    public GameObject getCardByCardInfo(Guid deckId, Guid cardId, string gameObjectName, CardFactory_Substitute substitute = null)
    {
        return getFilledCardTemplate(deckId, cardId, gameObjectName, substitute);
    }

    private GameObject getFilledCardTemplate(Guid deckId, Guid cardId, string gameObjectName, CardFactory_Substitute substitute)
    {
        // Clones the inactive template and activates only the clone, leaving the template hidden
        // for the next call.
        GameObject cardObject = UnityEngine.Object.Instantiate(template);
        cardObject.SetActive(true);

        // Shirt cards show no data, so the ids and the substitute are ignored; a null or empty
        // name becomes an empty string.
        if (side == CardSide.shirt)
        {
            cardObject.name = string.IsNullOrEmpty(gameObjectName) ? "" : gameObjectName;
            return cardObject;
        }

        fillCardData(cardObject, deckId, cardId, gameObjectName, substitute);

        return cardObject;
    }

    private void fillCardData(GameObject gameObject, Guid deckId, Guid cardId, string gameObjectName, CardFactory_Substitute substitute)
    {
        // Both lookups return null when no user info is loaded or an id is unknown, and the card
        // then shows error text instead.
        Deck deck = ClientMetadata.getDeckByDeckId(deckId);
        Deck_Card cardInfo = ClientMetadata.getCardByDeckIdCardId(deckId, cardId);
        if (deck == null || cardInfo == null)
        {
            fillErrorCardData(gameObject);
            return;
        }

        gameObject.name = string.IsNullOrEmpty(gameObjectName) ? "" : gameObjectName;

        string cardImageName = cardInfo.getAvatarName();
        // An empty avatar name clears the sprite instead of loading a path.
        string pathToCardImage = string.IsNullOrEmpty(cardImageName) ? null : string.Format("Images/CardAvatars/{0}", cardImageName);
        gameObject.transform.Find("picture").gameObject.GetComponent<Image>().sprite = (pathToCardImage == null) ? null : Resources.Load<Sprite>(pathToCardImage);

        string cardDisplayName = cardInfo.getDisplayName();
        gameObject.transform.Find("name").gameObject.GetComponent<Text>().text = (cardDisplayName == null) ? "" : cardDisplayName;

        // Without a substitute, the stored price string is split on a space and its second token
        // is shown, so "a 3" shows "3"; with a substitute, its cost is shown instead.
        string cardPrices = (substitute == null) ? cardInfo.getPrices().Split(defaultCostSeparator)[1] : substitute.cost;
        gameObject.transform.Find("price").gameObject.transform.Find("text").gameObject.GetComponent<Text>().text = (cardPrices == null) ? "" : cardPrices;

        string cardDescription = cardInfo.getDescriptionBehavior();
        gameObject.transform.Find("description").gameObject.transform.Find("text").gameObject.GetComponent<Text>().text = (cardDescription == null) ? "" : cardDescription;

        // Spells show the deck's spell label; other cards show their activity types mapped to
        // display names.
        string actTypes = getTypeDisplayName(deck, cardInfo);
        gameObject.transform.Find("activityType").gameObject.GetComponent<Text>().text = actTypes;

        GameObject damageGameObject = gameObject.transform.Find("damage").gameObject;
        string cardDamage = (substitute == null) ? cardInfo.getDamage() : substitute.damage;

        // Spells hide the damage and health objects, but their text is still set, so reactivating
        // them shows the values.
        if (cardInfo.getType() == "spell")
        {
            damageGameObject.SetActive(false);
        }
        damageGameObject.transform.Find("text").gameObject.GetComponent<Text>().text = cardDamage;
            
        GameObject healthGameObject = gameObject.transform.Find("health").gameObject;
        string cardHealth = (substitute == null) ? cardInfo.getHealth() : substitute.health;

        if (cardInfo.getType() == "spell")
        {
            healthGameObject.SetActive(false);
        }
        healthGameObject.transform.Find("text").gameObject.GetComponent<Text>().text = cardHealth;

        Color colorBackground;
        // The deck colour is an HTML colour string; if it does not parse, the template's
        // background colour is kept.
        if (ColorUtility.TryParseHtmlString(deck.info.getColorBackground(), out colorBackground))
        {
            gameObject.transform.Find("background").gameObject.GetComponent<Image>().color = colorBackground;
        }

        string cardIconName = deck.info.getIconName();
        // The stamp icon comes from the deck rather than the card, so every card of one deck
        // shares it.
        string pathToCardIcon = string.IsNullOrEmpty(cardIconName) ? null : string.Format("Images/CardTemplate/Stamps/{0}", cardIconName);
        Sprite cardIcon = (pathToCardIcon == null) ? null : Resources.Load<Sprite>(pathToCardIcon);
        gameObject.transform.Find("stamp").gameObject.transform.Find("iconName").GetComponent<Image>().sprite = cardIcon;
    }

    private string getTypeDisplayName(Deck deck, Deck_Card cardInfo)
    {
        if (cardInfo.getType() == "spell")
        {
            return deck.info.getSpellDisplayName();
        }

        List<string> activityTypes = cardInfo.getActivityTypes();
        return getActivityTypesDisplayName(activityTypes);
    }

    private string getActivityTypesDisplayName(List<string> activityTypes)
    {
        // Null types give null text, which fillCardData assigns to the Text as it is.
        if (activityTypes == null)
        {
            return null;
        }

        Dictionary<string, string> creatureTypeDisplayNameMap = ClientMetadata.userInfo.decks.creatureTypeDisplayNameMap;

        // Ids missing from the map or mapped to blank names are dropped and the rest are joined by
        // spaces: [a, b] with only a mapped to Beast gives "Beast", and an empty list gives an
        // empty string.
        List<string> activityTypesDisplayName = activityTypes
            .Select(activityTypesId => creatureTypeDisplayNameMap.ContainsKey(activityTypesId) ? creatureTypeDisplayNameMap[activityTypesId] : "")
            .Where(activityTypesDisplayName => !string.IsNullOrWhiteSpace(activityTypesDisplayName))
            .ToList();

        return string.Join(" ", activityTypesDisplayName);
    }

    /// <summary>
    /// Used when the deck or card is missing; the picture, background and stamp keep the template
    /// defaults, and the given name and substitute are not applied.
    /// </summary>
    private void fillErrorCardData(GameObject gameObject)
    {
        gameObject.name = "Error";
        gameObject.transform.Find("name").gameObject.GetComponent<Text>().text = "Error";
        gameObject.transform.Find("price").gameObject.transform.Find("text").GetComponent<Text>().text = "0";
        gameObject.transform.Find("activityType").gameObject.GetComponent<Text>().text = "Error";
        gameObject.transform.Find("damage").gameObject.transform.Find("text").gameObject.GetComponent<Text>().text = "0";
        gameObject.transform.Find("health").gameObject.transform.Find("text").gameObject.GetComponent<Text>().text = "0";
        gameObject.transform.Find("description").gameObject.transform.Find("text").gameObject.GetComponent<Text>().text = "This is not normal :)";
    }
}
