using BattleMechs.Client.Api.V1.Matchmaking2;

/// <summary>
/// The localization keys of the game modes' names.
/// </summary>
public static class ModeNamingUtils
{
	private const string AnyModeKey = "duel/duelwindow_randommode";
	private const string ModeKeyPattern = "mode/{0}_name";

	/// <summary>
	/// No mode (any mode) has the any-mode key; a mode its own, e.g. "mode/kingofthehill_name".
	/// </summary>
	public static string GetModeLocalizationKey(GameMode? mode)
	{
		return mode.HasValue ? string.Format(ModeKeyPattern, mode.Value.ToString().ToLower()) : AnyModeKey;
	}
}
