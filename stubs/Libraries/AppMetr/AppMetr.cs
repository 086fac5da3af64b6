// Stands in for the AppMetr analytics SDK: nothing is sent; the instance has its identifier.
using System;

public static class AppMetr
{
	private static readonly string _instanceIdentifier = Guid.NewGuid().ToString("N");

	/// <summary>
	/// This install's identifier, the same for the whole run.
	/// </summary>
	public static string GetInstanceIdentifier()
	{
		return _instanceIdentifier;
	}
}
