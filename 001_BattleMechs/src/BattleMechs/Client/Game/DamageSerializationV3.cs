/*
 * Packs one damage event into a 64-bit value, shifting each input to its own bit range and cutting
 * it with a mask. From bit 0 upward the fields are: equipment slot 3 bits, actor id 6, hits count
 * 8, distance 12, aoe count 4, shoot time 12. Damage takes the remaining top 19 bits.
 */
namespace BattleMechs.Client.Game
{
	public static class DamageSerializationV3
	{
		public const int DamageOffset = 0 + 3 + 6 + 8 + 12 + 4 + 12;
		public const ulong DamageAmountMask = ulong.MaxValue << DamageOffset;
		public const int ShootTimeOffset = 0 + 3 + 6 + 8 + 12 + 4;
		public const ulong ShootTimeMask = (1ul << 12) - 1 << ShootTimeOffset;
		public const int AoeOffset = 0 + 3 + 6 + 8 + 12;
		public const ulong AoeMask = (1ul << 4) - 1 << AoeOffset;
		public const int DistanceOffset = 0 + 3 + 6 + 8;
		public const ulong DistanceMask = (1ul << 12) - 1 << DistanceOffset;
		public const int HitsCountOffset = 0 + 3 + 6;
		public const ulong HitsCountMask = (1ul << 8) - 1 << HitsCountOffset;
		public const int ActorIdOffset = 0 + 3;
		public const ulong ActorIdMask = (1ul << 6) - 1 << ActorIdOffset;
		public const ulong EquipmentSlotMask = (1ul << 3) - 1 << 0;

		/// <param name="sourceEquipSlot">номер слота, начиная с нуля</param>
		public static long Serialize(float damage, int shootTime, short distance, byte hitsCount, byte aoeCount, int sourceActorId, int sourceEquipSlot)
		{
			// Damage is cast to an integer first, so 12.9 stores 12. Actor id and slot are added
			// without a mask, so they must fit in 0–63 and 0–7.
			return 0
				| (((long)(ulong) damage << DamageOffset) & unchecked((long)DamageAmountMask))
				| (((long)shootTime << ShootTimeOffset) & unchecked((long)ShootTimeMask))
				| (((long)distance << DistanceOffset) & unchecked((long)DistanceMask))
				| ((((long)hitsCount) << 9) & unchecked((long)HitsCountMask))
				| ((((long)aoeCount << AoeOffset)) & unchecked((long)AoeMask))
				| ((sourceActorId << 3) + sourceEquipSlot);
		}
	}
}
