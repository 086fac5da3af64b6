using BattleMechs.Client.Message;

/// <summary>
/// An amount of one currency, e.g. a price or a reward. Void (the default) holds nothing.
/// </summary>
public struct CurrencyCount
{
	public static readonly CurrencyCount Void = default(CurrencyCount);

	public readonly Price.CurrencyType CurrencyType;
	public readonly long Count;

	public CurrencyCount(Price.CurrencyType currencyType, long count)
	{
		CurrencyType = currencyType;
		Count = count;
	}

	/// <summary>
	/// True when there is no currency or no amount.
	/// </summary>
	public bool IsVoid
	{
		get { return Count == 0 || string.IsNullOrEmpty(CurrencyType.TypeId); }
	}

	public static CurrencyCount operator *(CurrencyCount price, int times)
	{
		return new CurrencyCount(price.CurrencyType, price.Count*times);
	}

	/// <summary>
	/// The server's id and amount; null gives Void.
	/// </summary>
	public static implicit operator CurrencyCount(IdWithLong value)
	{
		return value == null ? Void : new CurrencyCount(Price.CurrencyTypeByString(value.id), value.value);
	}

	public override string ToString()
	{
		return Count + " " + CurrencyType;
	}
}
