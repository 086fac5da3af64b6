using BattleMechs.Client.Message;
using Game.Core;
using Game.Localization;

/// <summary>
/// The text telling why an item can't be sold, from the sale check's or the server's error.
/// </summary>
public static class SaleErrorLocHelper
{
	/// <summary>
	/// The error's own text ("hangar/sell/error/{code}"), naming a robot for mechs and an item for
	/// the rest.
	/// </summary>
	public static string GetErrorText(ResponseError code, UpgradeType type)
	{
		bool mech = type == UpgradeType.MECH || type == UpgradeType.BODY;
		string what = Localization.Localize(mech ? "hangar/sell/robot" : "hangar/sell/item");
		return Localization.LocalizeFormat("hangar/sell/error/" + code, what);
	}
}
