/// <summary>
/// Wraps a text in the rich-text colour tags of the game's font colours.
/// </summary>
public static class FontColor
{
	private const string Active = "#8CE63C";
	private const string DarkBlueGreen = "#1E6E6E";
	private const string Disable = "#8C8C8C";
	private const string White = "#FFFFFF";

	public static string GetActive(string text)
	{
		return Paint(text, Active);
	}

	public static string GetDarkBlueGreen(string text)
	{
		return Paint(text, DarkBlueGreen);
	}

	public static string GetDisable(string text)
	{
		return Paint(text, Disable);
	}

	public static string GetWhite(string text)
	{
		return Paint(text, White);
	}

	private static string Paint(string text, string color)
	{
		return string.Format("<color={0}>{1}</color>", color, text);
	}
}
