/// <summary>
/// Which side of a card shows, with empty as the default zero value.
/// </summary>
public enum CardSide
{
    empty, shirt, face
}
