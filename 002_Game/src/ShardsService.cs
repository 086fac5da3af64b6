using System.Linq;
using Game.Core;

/// <summary>
/// The shards the server knows (PlayerContext.ShardsService): their sell prices from the
/// player's custom params.
/// </summary>
public class ShardsService : Service
{
	/// <summary>
	/// What one shard of the id sells for on the server (soft and hard); Price.InvalidPrice when
	/// the custom params don't name the shard.
	/// </summary>
	public Price GetShardServerInfo(string shardId)
	{
		var customParams = Player.CustomParamsData;
		var shards = customParams != null && customParams.ShardsInfoMessage != null ? customParams.ShardsInfoMessage.List : null;
		var info = shards != null ? shards.FirstOrDefault(x => x.Id == shardId) : null;
		return info != null ? new Price(info.SellPriceSoft, info.SellPriceHard) : Price.InvalidPrice;
	}

	/// <summary>
	/// The name of what the shard builds: its locale key localized (the shard id when the custom
	/// params don't name the shard), upper-cased unless asked otherwise.
	/// </summary>
	public string GetShardEntityName(string shardId, bool upperCase = true)
	{
		var customParams = Player.CustomParamsData;
		var shards = customParams != null && customParams.ShardsInfoMessage != null ? customParams.ShardsInfoMessage.List : null;
		var info = shards != null ? shards.FirstOrDefault(x => x.Id == shardId) : null;
		var name = info != null && !string.IsNullOrEmpty(info.LocaleKey) ? Game.Localization.Localization.Localize(info.LocaleKey) : shardId;
		return upperCase ? name.ToUpper() : name;
	}
}
