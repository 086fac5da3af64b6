/// <summary>
/// An item the player can sell, and what the sale pays.
/// </summary>
public interface ISellableItem
{
	string Id { get; }

	Price SaleCost { get; }

	/// <summary>
	/// Whether the player may sell it now.
	/// </summary>
	bool CanBeSold { get; }
}
