// Stands in for the game server's gacha handlers: one running lottery with a fixed-list gacha paid in soft currency.
using System;
using System.Collections.Generic;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Gacha;
using BattleMechs.Client.Message.Gacha.Reward;

namespace GameServer
{
	internal sealed partial class Routes
	{
		/// <summary>
		/// The lottery happening's id and its fixed-list container's.
		/// </summary>
		private const string LotteryId = "lottery";
		private const string FixedListGachaId = "red_envelope";

		/// <summary>
		/// The price of one open of the fixed-list gacha, in soft.
		/// </summary>
		private const long GachaOpenPrice = 10000;

		/// <summary>
		/// The rewards the fixed-list gacha gives, in turn: 50 hard, 2000 soft, 100 hard.
		/// </summary>
		private static readonly ContentItemInfo[] GachaRewards =
		{
			new ContentItemInfo { Type = "CURRENCY", Id = "HARD", Value = 50 },
			new ContentItemInfo { Type = "CURRENCY", Id = "SOFT", Value = 2000 },
			new ContentItemInfo { Type = "CURRENCY", Id = "HARD", Value = 100 }
		};

		/// <summary>
		/// The rewards given so far, oldest first.
		/// </summary>
		private readonly List<GachaRewardMessage> GachaHistory = new List<GachaRewardMessage>();

		private void AddGachaRoutes()
		{
			_handlers["gacha/badges"] = (p, read) => new GarageBadgesSettings { GarageBadgeMessages = new List<GarageBadgeMessage> { LotteryBadge() } };
			_handlers["gacha/containers"] = (p, read) => GachaContainers((GachaGetAllMessage)read(typeof(GachaGetAllMessage)));
			_handlers["gacha/open"] = (p, read) => OpenGacha((GachaOpenMessage)read(typeof(GachaOpenMessage)));
			_handlers["gacha/history"] = (p, read) => new RewardItemsMessage { Items = new List<GachaRewardMessage>(GachaHistory) };
		}

		/// <summary>
		/// The lottery, from a day ago for thirty days; its gacha ends half an hour after it.
		/// </summary>
		private static GarageBadgeMessage LotteryBadge()
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			return new GarageBadgeMessage
			{
				Id = LotteryId,
				GachaPresetType = GachaPresetType.LUCKY_SPIN,
				EntryPoint = "LOTTERY",
				MinLevel = 1,
				DateRangeWithId = new DateRangeWithId { id = LotteryId, fromTime = now - 24L * 3600 * 1000, toTime = now + 30L * 24 * 3600 * 1000 }
			};
		}

		private static GachaContainerSettings FixedListGacha()
		{
			var rewards = new Collection<GachaRewardMessage>();
			for (int i = 0; i < GachaRewards.Length; i++)
				rewards.Add(new GachaRewardMessage { Id = "reward" + i, ContentItemInfo = GachaRewards[i] });
			return new GachaContainerSettings
			{
				Id = FixedListGachaId,
				Name = "Red envelope",
				GachaViewType = GachaViewType.FIXED_LIST_GACHA,
				ToTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + 30L * 24 * 3600 * 1000 + 1800 * 1000,
				OpenPrice = new IdWithLong { id = "SOFT", value = GachaOpenPrice },
				Rewards = rewards
			};
		}

		private static GachaClientSettings GachaContainers(GachaGetAllMessage request)
		{
			var settings = new GachaClientSettings { Gachas = new Collection<GachaContainerSettings>() };
			if (request != null && request.PresetType == GachaPresetType.LUCKY_SPIN)
				settings.Gachas.Add(FixedListGacha());
			return settings;
		}

		/// <summary>
		/// Takes the price of count opens and gives the rewards in turn; short of soft, or for another
		/// container, it is refused.
		/// </summary>
		private object OpenGacha(GachaOpenMessage open)
		{
			if (open == null || open.ContainerId != FixedListGachaId)
				return new ErrorMessage(ResponseError.NOT_FOUND) { error = "No gacha " + (open == null ? null : open.ContainerId) };
			int count = Math.Max(open.Count, 1);
			var player = Data.Player;
			if (player.softMoney < GachaOpenPrice * count)
				return new ErrorMessage(ResponseError.WRONG_STATE) { error = "Not enough soft for " + count + " opens" };
			player.softMoney -= GachaOpenPrice * count;
			var answer = new PlayerRewardMessage { Rewards = new Collection<GachaRewardMessage>(), OverrideContainer = FixedListGacha() };
			for (int i = 0; i < count; i++)
			{
				var item = GachaRewards[GachaHistory.Count % GachaRewards.Length];
				if (item.Id == "SOFT")
					player.softMoney += item.Value;
				else
					player.hardMoney += (int)item.Value;
				var reward = new GachaRewardMessage { Id = "reward" + GachaHistory.Count, ContentItemInfo = item };
				GachaHistory.Add(reward);
				answer.Rewards.Add(reward);
			}
			answer.softCount = player.softMoney;
			answer.hardCount = player.hardMoney;
			answer.rpCount = player.researchPoints;
			answer.Influence = player.influence;
			return answer;
		}
	}
}
