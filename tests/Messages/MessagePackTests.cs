/*
 * Serializes messages with MessagePack using GeneratedResolver.Instance, reads them back with the
 * same resolver, and checks that each field survives the trip.
 */
using BattleMechs.Client.Message;
using GeneratedSerializers.Resolvers;
using MessagePack;
using Xunit;

namespace Tests.Messages
{
	/// <summary>
	/// Messages through 001's generated MessagePack formatters, served by GeneratedResolver.
	/// </summary>
	public class MessagePackTests
	{
		private static T RoundTrip<T>(T message)
		{
			// Both directions use the same resolver, so reading picks the same formatter for each
			// type that writing used.
			byte[] bytes = MessagePackSerializer.Serialize(message, GeneratedResolver.Instance);
			return MessagePackSerializer.Deserialize<T>(bytes, GeneratedResolver.Instance);
		}

		[Fact]
		public void GeneratedFormatterRoundTrip()
		{
			// RewardItemMessage has a generated formatter; its UpgradeType and IdWithLong members
			// have none and go through the hand-on formatters.
			RewardItemMessage reward = new RewardItemMessage
			{
				itemType = UpgradeType.MODULE,
				mechType = "mech_1",
				deltaSoft = 6000000000L,
				Shards = new IdWithLong { id = "shard_1", value = 12 }
			};

			// deltaSoft holds 6000000000, beyond the int range, so this also checks that a 64-bit
			// value comes back whole.
			RewardItemMessage back = RoundTrip(reward);

			Assert.Equal(UpgradeType.MODULE, back.itemType);
			Assert.Equal("mech_1", back.mechType);
			Assert.Equal(6000000000L, back.deltaSoft);
			Assert.Equal("shard_1", back.Shards.id);
			Assert.Equal(12, back.Shards.value);
		}

		[Fact]
		public void MissingFormatterFallsBackToStandardResolver()
		{
			// The message nests FullPlayer, TimeMessage and collections, with one IdWithLong added
			// to festivalMoney below. Each of these is read back after the trip.
			GarageMessage garage = new GarageMessage
			{
				fullPlayer = new FullPlayer { id = "p-7", name = "Pilot", level = 9, festivalMoney = new Collection<IdWithLong>() },
				timeMessage = new TimeMessage { millis = 42 },
				completedQuests = new Collection<string> { "q1" }
			};
			garage.fullPlayer.festivalMoney.Add(new IdWithLong { id = "fm", value = 3 });

			GarageMessage back = RoundTrip(garage);

			Assert.Equal("Pilot", back.fullPlayer.name);
			Assert.Equal(9, back.fullPlayer.level);
			// Assert.Single also proves the collection was neither dropped nor duplicated.
			Assert.Equal(3, Assert.Single(back.fullPlayer.festivalMoney).value);
			Assert.Equal(42, back.timeMessage.millis);
			Assert.Equal("q1", Assert.Single(back.completedQuests));
		}
	}
}
