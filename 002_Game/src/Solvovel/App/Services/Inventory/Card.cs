namespace Solvovel.App.Services.Inventory
{
	/// <summary>
	/// An inventory card; the trait views name it only through an alias.
	/// </summary>
	public class Card
	{
	}
}
