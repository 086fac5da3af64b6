using System;
using System.Collections.Generic;
using BattleMechs.Client.Message;

/// <summary>
/// Amounts to pay, one per currency; a zero amount is not kept, so Has tells which currencies the
/// price asks for.
/// </summary>
public class Price
{
	/// <summary>
	/// A currency named by the server's string id; two types with the same id are equal, so a
	/// shard's Generic type matches the one read back from the server.
	/// </summary>
	public struct CurrencyType : IEquatable<CurrencyType>
	{
		public static readonly CurrencyType UNDEFINED = new CurrencyType("UNDEFINED");
		public static readonly CurrencyType SOFT = new CurrencyType("SOFT");
		public static readonly CurrencyType HARD = new CurrencyType("HARD");
		public static readonly CurrencyType WP = new CurrencyType("WP");
		public static readonly CurrencyType INFLUENCE = new CurrencyType("INFLUENCE");
		public static readonly CurrencyType MODULE_CHARGE = new CurrencyType("MODULE_CHARGE");
		public static readonly CurrencyType JULY4_TOKEN = new CurrencyType("JULY4_TOKEN");

		private readonly string _typeId;

		private CurrencyType(string typeId)
		{
			_typeId = typeId;
		}

		/// <summary>
		/// Null for a type never set (default).
		/// </summary>
		public string TypeId
		{
			get { return _typeId; }
		}

		/// <summary>
		/// A currency the client has no name for, e.g. a shard or festival money id.
		/// </summary>
		public static CurrencyType Generic(string typeId)
		{
			return new CurrencyType(typeId);
		}

		public bool Equals(CurrencyType other)
		{
			return string.Equals(_typeId, other._typeId, StringComparison.Ordinal);
		}

		public override bool Equals(object obj)
		{
			return obj is CurrencyType && Equals((CurrencyType) obj);
		}

		public override int GetHashCode()
		{
			return _typeId != null ? _typeId.GetHashCode() : 0;
		}

		public override string ToString()
		{
			return _typeId ?? string.Empty;
		}

		public static bool operator ==(CurrencyType left, CurrencyType right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(CurrencyType left, CurrencyType right)
		{
			return !left.Equals(right);
		}
	}

	/// <summary>
	/// No amounts: IsValid is false, e.g. a button without a price panel.
	/// </summary>
	public static readonly Price InvalidPrice = new Price();

	public readonly Dictionary<CurrencyType, long> Money = new Dictionary<CurrencyType, long>();

	public Price()
	{
	}

	public Price(int soft, int hard) : this(soft, hard, 0, 0)
	{
	}

	public Price(int soft, int hard, int wp, int influence) : this(soft, hard, wp, influence, null, null)
	{
	}

	/// <summary>
	/// Festival money and shards are lists of id and amount; either may be null.
	/// </summary>
	public Price(int soft, int hard, int wp, int influence, IEnumerable<IdWithLong> festivalMoney, IEnumerable<IdWithLong> shards)
	{
		AddAmount(CurrencyType.SOFT, soft);
		AddAmount(CurrencyType.HARD, hard);
		AddAmount(CurrencyType.WP, wp);
		AddAmount(CurrencyType.INFLUENCE, influence);
		AddAll(festivalMoney);
		AddAll(shards);
	}

	/// <summary>
	/// The buying price of a mech, equipment or module type.
	/// </summary>
	public Price(FullTypeMessage type)
		: this(type.softPrice, type.hardPrice, type.rpPrice, type.influencePrice, type.fmPrice, type.shardPrice)
	{
	}

	public bool IsValid
	{
		get { return Money.Count > 0; }
	}

	public bool Has(CurrencyType currency)
	{
		return Money.ContainsKey(currency);
	}

	/// <summary>
	/// Zero for a currency the price doesn't ask for.
	/// </summary>
	public long Get(CurrencyType currency)
	{
		long amount;
		return Money.TryGetValue(currency, out amount) ? amount : 0;
	}

	/// <summary>
	/// The server's currency id as a type; an empty id is UNDEFINED.
	/// </summary>
	public static CurrencyType CurrencyTypeByString(string typeId)
	{
		return string.IsNullOrEmpty(typeId) ? CurrencyType.UNDEFINED : CurrencyType.Generic(typeId);
	}

	private void AddAll(IEnumerable<IdWithLong> amounts)
	{
		if (amounts == null)
		{
			return;
		}
		foreach (var amount in amounts)
		{
			AddAmount(CurrencyTypeByString(amount.id), amount.value);
		}
	}

	private void AddAmount(CurrencyType currency, long amount)
	{
		if (amount > 0)
		{
			Money[currency] = Get(currency) + amount;
		}
	}
}
