namespace Game.Offers
{
	/// <summary>
	/// What an offer item gives; one value per item field of the offer message.
	/// </summary>
	public enum OfferItemType
	{
		Currency,
		Equip,
		Mech,
		Module,
		Premium,
		Shards,
		Buffs
	}
}
