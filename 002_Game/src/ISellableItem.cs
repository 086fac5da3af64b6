/// <summary>
/// An item the player can sell, and what the sale pays.
/// </summary>
public interface ISellableItem
{
	string Id { get; }

	Price SaleCost { get; }
}
