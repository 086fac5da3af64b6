using System;

/// <summary>
/// Converts dates that the server sends to Unix time.
/// </summary>
public static class DateTimeConverter
{
	private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	/// <summary>
	/// Whole seconds since 1970-01-01 UTC; a date of unspecified kind counts as UTC.
	/// </summary>
	public static long ConvertToUnixTime(DateTime date)
	{
		DateTime utc = date.Kind == DateTimeKind.Local ? date.ToUniversalTime() : DateTime.SpecifyKind(date, DateTimeKind.Utc);
		return (long)Math.Floor((utc - Epoch).TotalSeconds);
	}
}
