/// <summary>
/// An item built with one of the server's balances (BalanceNames).
/// </summary>
public interface IHaveBalanceName
{
	string BalanceName { get; }
}
