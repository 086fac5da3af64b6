/// <summary>
/// Static holder for the current IMatchmaker; nothing here sets it or checks it for null.
/// </summary>
public static class MatchmakerProvider {
    public static IMatchmaker matchmaker {
        get;
        set;
    }
}
