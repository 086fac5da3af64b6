/// <summary>
/// Where a capture zone's capture stands.
/// </summary>
public enum ZoneState
{
	Neutral,
	Capturing,
	Captured
}
