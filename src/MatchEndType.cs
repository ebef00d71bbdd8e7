/// <summary>
/// Outcome of a match, with empty as the default zero value.
/// </summary>
public enum MatchEndType
{
    empty, victory, defeat
}
