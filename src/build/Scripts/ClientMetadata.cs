/*
 * Holds client-wide constants and static state: scene paths, layout margins, the loaded user info
 * and match data. createObj resets the mutable state. The lookup methods find decks, heroes and
 * cards in userInfo and return null at each missing step instead of throwing.
 */
using AURORS_kernel;
using AURORS_kernel.Deck_;
using AURORS_kernel.Deck_.Deck_Card_;
using AURORS_kernel.Deck_.Deck_Hero_;
using AURORS_kernel.Game;
using System;
using System.Collections.Generic;
using UnityEngine;

internal static class ClientMetadata
{
    public const string serverVersion = "2fZavFrIhXAk";

    public const string sceneName_Authorization = "Scenes/Аuthorization/Аuthorization";
    public const string sceneName_Registration = "Scenes/Registration/Registration";

    public const string sceneName_BeforeGame = "Scenes/BeforeGame/BeforeGame";

    public const string sceneName_MainMenu = "Scenes/MainMenu/MainMenu";
    public const string sceneName_Game = "Scenes/Game/Game";
    public const string sceneName_EndMatch = "Scenes/EndMatch/EndMatch";

    public const string sceneName_Bestiary = "Scenes/Bestiary/Bestiary";

    /// <summary>
    /// Null until it is assigned; every lookup below returns null while it is null.
    /// </summary>
    public static UserInfo userInfo;
    public static Guid beforeGame_selectedDeckId;

    public static bool isRegistrationSuccessful = false;

    public static Guid plantsGuid = new Guid("3C4CA930-0222-4344-91A8-4FE0D3E81C5B");
    public static Guid undeadGuid = new Guid("9FF6A2C0-EB5C-4F46-9760-B4AADBD39340");

    /// <summary>
    /// Layout values in UI units that GameRoot uses when sizing the hero and hand areas.
    /// </summary>
    public const float marginRight = 50;
    public const float distanceToHeroAvatar = 300;

    public static Guid enemyId;
    public static GameToClient firstGameToClient;

    public static MatchEndType matchEndWindow;

    public static void createObj()
    {
        userInfo = null;
        // The Guid fields go back to ID.dummyGuid, read from ID, which InitializerStatics
        // initializes first.
        beforeGame_selectedDeckId = ID.dummyGuid;

        enemyId = ID.dummyGuid;
        firstGameToClient = null;

        matchEndWindow = MatchEndType.empty;
    }

    public static Deck_Hero getHeroByDeckId(Guid deckId)
    {
        Deck deck = getDeckByDeckId(deckId);

        if (deck == null)
        {
            return null;
        }
        return deck.hero;
    }

    public static Deck_Card getCardByDeckIdCardId(Guid deckId, Guid cardId)
    {
        Deck deck = getDeckByDeckId(deckId);

        if (deck == null)
        {
            return null;
        }
        // Checked before indexing, so an unknown card gives null rather than a
        // KeyNotFoundException.
        if (!deck.cards.ContainsKey(cardId))
        {
            return null;
        }

        return deck.cards[cardId];
    }

    public static Deck getDeckByDeckId(Guid deckId)
    {
        if (userInfo == null)
        {
            return null;
        }

        // Decks are keyed by their id inside userInfo.decks.value.
        Dictionary<Guid, Deck> decks = userInfo.decks.value;
        if (!decks.ContainsKey(deckId))
        {
            return null;
        }
        return decks[deckId];
    }
}
