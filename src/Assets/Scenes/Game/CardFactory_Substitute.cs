/*
 * Holds a card's cost, damage and health as strings.
 */
using UnityEngine;
using UnityEngine.UI;
using AURORS_kernel.Deck_;
using AURORS_kernel.Deck_.Deck_Card_;

public class CardFactory_Substitute
{
    public string cost;
    public string damage;
    public string health;
}
