using BattleMechs.Client.Message;
using MVCS.Model;
using Xunit;

namespace Tests.Festivals
{
	/// <summary>
	/// A gacha or chest reward shows as one item: the first currency it raises (hard before soft),
	/// else its shards, else its buffs.
	/// </summary>
	public class RewardConversionTests
	{
		[Fact]
		public void ARewardShowsItsFirstRaisedCurrencyElseItsShards()
		{
			var currencies = new RewardItemMessage { deltaHard = 0, deltaSoft = 300, deltaFestival = 7 }.ConvertToContent();
			var spent = new RewardItemMessage { deltaHard = -5, Shards = new IdWithLong { id = "mech_shard", value = 4 } }.ConvertToContent();
			var emptyShards = new RewardItemMessage { Shards = new IdWithLong { id = "mech_shard", value = 0 }, Buffs = new IdWithLong { id = "armor", value = 2 } }.Convert();

			Assert.Equal("SOFT", currencies.Id);
			Assert.Equal(300, currencies.Value);
			Assert.Equal("CURRENCY", currencies.Type);
			Assert.Equal("mech_shard", spent.Id);
			Assert.Equal("SHARD", spent.Type);
			Assert.Equal("armor", emptyShards.ContentItemInfo.Id);
			Assert.Equal("BUFF", emptyShards.ContentItemInfo.Type);
		}
	}
}
