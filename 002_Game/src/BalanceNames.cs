/// <summary>
/// The names of the balances the server builds items with (AbstractFullInfo.BalanceName): the
/// current one, and the old one an item keeps until it is upgraded.
/// </summary>
public static class BalanceNames
{
	public const string Default = "default";
	public const string Old = "old";
}
