/*
 * String values for GachaMessage.PresetType and GarageBadgeMessage.GachaPresetType.
 */
namespace BattleMechs.Client.Message.Gacha;

	public class GachaPresetType
	{
		public const string PERMANENT_GACHA = "PERMANENT_GACHA";
		public const string LUCKY_SPIN = "LUCKY_SPIN";
	}
