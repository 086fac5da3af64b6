using BattleMechs.Client.Message;

namespace Scripts.Utils
{
	/// <summary>
	/// What a module prototype allows: the mechs it fits and the price it is bought for.
	/// </summary>
	public static class ModuleProtoMessageExtensions
	{
		/// <summary>
		/// A module fits a mech type unless it is disabled for it, or enabled only for others.
		/// </summary>
		public static bool IsAvailableForMech(this ModuleProtoMessage proto, string mechTypeId)
		{
			if (proto.DisabledFor != null && proto.DisabledFor.Contains(mechTypeId))
			{
				return false;
			}

			return proto.EnabledOnlyFor == null || proto.EnabledOnlyFor.Count == 0 ||
			       proto.EnabledOnlyFor.Contains(mechTypeId);
		}

		/// <summary>
		/// The one currency a module is bought for: soft, else hard, else WP, else influence; Void
		/// when the prototype asks for none of them.
		/// </summary>
		public static CurrencyCount GetPrice(this ModuleProtoMessage proto)
		{
			if (proto.softPrice > 0)
			{
				return new CurrencyCount(Price.CurrencyType.SOFT, proto.softPrice);
			}
			if (proto.hardPrice > 0)
			{
				return new CurrencyCount(Price.CurrencyType.HARD, proto.hardPrice);
			}
			if (proto.rpPrice > 0)
			{
				return new CurrencyCount(Price.CurrencyType.WP, proto.rpPrice);
			}
			if (proto.influencePrice > 0)
			{
				return new CurrencyCount(Price.CurrencyType.INFLUENCE, proto.influencePrice);
			}

			return CurrencyCount.Void;
		}
	}
}
