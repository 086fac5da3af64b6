// Stands in for the game server's upgrades of the player's mechs and items.
using System;
using System.Collections.Generic;
using BattleMechs.Client.Message;

namespace GameServer
{
	internal sealed partial class Routes
	{
		private void AddUpgradeRoutes()
		{
			_handlers["mech/info"] = (p, read) => (object)FinishDueUpgrades().FindMech(p) ?? new ErrorMessage(ResponseError.MECH_NOT_FOUND) { error = "No mech " + p };
			_handlers["equipment/info"] = (p, read) => (object)FinishDueUpgrades().FindEquipment(p) ?? new ErrorMessage(ResponseError.EQUIP_NOT_FOUND) { error = "No item " + p };
			_handlers["mech/upgrade"] = (p, read) => StartUpgrade(UpgradeType.MECH, (BeanWithId)read(typeof(BeanWithId)));
			_handlers["equipment/upgrade"] = (p, read) => StartUpgrade(UpgradeType.EQUIPMENT, (BeanWithId)read(typeof(BeanWithId)));
			_handlers["mech/skipupgrade"] = (p, read) => SkipUpgrade((BeanWithId)read(typeof(BeanWithId)));
			_handlers["equipment/skipupgrade"] = (p, read) => SkipUpgrade((BeanWithId)read(typeof(BeanWithId)));
			Data.Garage.customParamsMessage.UpgradeRushTo = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + 7L * 24 * 3600 * 1000;
		}

		private MechMessage FindMech(string id)
		{
			return Data.Player.mechs == null ? null : Data.Player.mechs.Find(m => m.id == id);
		}

		private Equipment FindEquipment(string id)
		{
			return Data.Player.equipment == null ? null : Data.Player.equipment.Find(e => e.id == id);
		}

		/// <summary>
		/// Each upgrade whose time is up ends: its item reaches the next level.
		/// </summary>
		private Routes FinishDueUpgrades()
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			if (Data.Player.upgrades == null)
				return this;
			foreach (var upgrade in Data.Player.upgrades.FindAll(u => RestSeconds(u, now) <= 0))
				EndUpgrade(upgrade);
			return this;
		}

		/// <summary>
		/// Starts the item's upgrade for its soft price (one upgrade runs at a time); the answer is
		/// the running upgrade with its skip price now. While the garage's upgrade rush is open to
		/// the player, the upgrade takes the item's rushed time.
		/// </summary>
		private object StartUpgrade(UpgradeType type, BeanWithId item)
		{
			UpgradableBean bean = type == UpgradeType.MECH ? (UpgradableBean)FindMech(item.id) : FindEquipment(item.id);
			if (bean == null)
				return new ErrorMessage(ResponseError.NOT_FOUND) { error = "No " + type + " " + item.id };
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			FinishDueUpgrades();
			if (Data.Player.upgrades != null && Data.Player.upgrades.Exists(u => RestSeconds(u, now) > 0))
				return new ErrorMessage(ResponseError.UPGRADES_COUNT_EXCEEDED) { error = "Another upgrade runs" };
			if (Data.Player.softMoney < bean.softUpgradeCost)
				return new ErrorMessage(ResponseError.NOT_ENOUGH_MONEY) { error = "Not enough soft money" };
			Data.Player.softMoney -= bean.softUpgradeCost;
			var param = Data.Garage.customParamsMessage;
			int time = param.UpgradeRushEnabled && param.UpgradeRushLevel <= Data.Player.level && param.UpgradeRushTo > now ? bean.RushUpgradeTime : bean.upgradeTime;
			var level = bean is MechMessage ? ((MechMessage)bean).level : ((Equipment)bean).level;
			var rank = bean is MechMessage ? ((MechMessage)bean).rank : ((Equipment)bean).rank;
			var displayLevel = bean is MechMessage ? ((MechMessage)bean).displayLevel : ((Equipment)bean).displayLevel;
			// At a rank's end the upgrade is a promotion: level 1 of the next rank.
			var upgrade = new UpgradeResponse
			{
				type = type,
				itemId = bean.id,
				nextLevel = bean.nextUpgradeRank ? 1 : level + 1,
				nextRank = bean.nextUpgradeRank ? rank + 1 : rank,
				displayLevel = displayLevel + 1,
				upgradeTime = time,
				startTime = now,
				skipHardCost = SkipCost(time)
			};
			if (Data.Player.upgrades == null)
				Data.Player.upgrades = new Collection<UpgradeResponse>();
			Data.Player.upgrades.RemoveAll(u => u.itemId == bean.id);
			Data.Player.upgrades.Add(upgrade);
			return upgrade;
		}

		/// <summary>
		/// Ends the item's running upgrade for the hard price of the time left (the skip table of
		/// the garage's parameters); the item reaches its next level.
		/// </summary>
		private object SkipUpgrade(BeanWithId item)
		{
			var upgrade = Data.Player.upgrades == null ? null : Data.Player.upgrades.Find(u => u.itemId == item.id);
			if (upgrade == null)
				return new ErrorMessage(ResponseError.NOT_FOUND) { error = "No upgrade of " + item.id };
			int cost = SkipCost(RestSeconds(upgrade, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()));
			if (Data.Player.hardMoney < cost)
				return new ErrorMessage(ResponseError.NOT_ENOUGH_MONEY) { error = "Not enough hard money" };
			Data.Player.hardMoney -= cost;
			return EndUpgrade(upgrade);
		}

		/// <summary>
		/// The upgrade's item reaches its next level and the upgrade is gone.
		/// </summary>
		private UpgradeEndResponse EndUpgrade(UpgradeResponse upgrade)
		{
			Data.Player.upgrades.Remove(upgrade);
			var end = new UpgradeEndResponse { id = upgrade.itemId, currentLevel = upgrade.nextLevel, displayLevel = upgrade.displayLevel, rank = 1 };
			var mech = FindMech(upgrade.itemId);
			if (mech != null)
			{
				mech.level = upgrade.nextLevel;
				mech.displayLevel = upgrade.displayLevel;
				mech.rank = Math.Max(mech.rank, upgrade.nextRank);
				end.rank = mech.rank;
			}
			var equipment = FindEquipment(upgrade.itemId);
			if (equipment != null)
			{
				equipment.level = upgrade.nextLevel;
				equipment.displayLevel = upgrade.displayLevel;
				equipment.rank = Math.Max(equipment.rank, upgrade.nextRank);
				equipment.nextUpgradeRank = false;
				end.rank = equipment.rank;
			}
			return end;
		}

		private static double RestSeconds(UpgradeResponse upgrade, long now)
		{
			return Math.Max(0, (upgrade.startTime + upgrade.upgradeTime * 1000L - now) / 1000.0);
		}

		/// <summary>
		/// The hard price of skipping the seconds left: linear between the table's points (from 0),
		/// at the last rate past the last one, rounded up.
		/// </summary>
		private int SkipCost(double restSeconds)
		{
			var param = Data.Garage.customParamsMessage;
			IList<int> times = param.skipUpgradeTime, costs = param.skipUpgradeHard;
			if (times == null || costs == null || restSeconds <= 0)
				return 0;
			int count = Math.Min(times.Count, costs.Count);
			double prevTime = 0, prevCost = 0;
			for (int i = 0; i < count; i++)
			{
				if (restSeconds <= times[i] || i == count - 1)
				{
					double rate = times[i] > prevTime ? (costs[i] - prevCost) / (times[i] - prevTime) : 0;
					return (int)Math.Ceiling(prevCost + (restSeconds - prevTime) * rate);
				}
				prevTime = times[i];
				prevCost = costs[i];
			}
			return 0;
		}
	}

	public sealed partial class Server
	{
		/// <summary>
		/// When the garage's upgrade rush ends, in Unix milliseconds (a week after the start;
		/// changed before the player loads).
		/// </summary>
		public long UpgradeRushTo
		{
			get { lock (_routes) return _routes.Data.Garage.customParamsMessage.UpgradeRushTo; }
			set { lock (_routes) _routes.Data.Garage.customParamsMessage.UpgradeRushTo = value; }
		}
	}
}
