// Stands in for the game server's workshop handlers: the player's workshop (its components, production and conversion slots, shard counts) in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Player;
using BattleMechs.Client.Message.Workshop;

namespace GameServer
{
	/// <summary>
	/// The player's workshop: two shards with a contract each, two production slots (the scout contract their last order). A contract is
	/// paid when it starts; its shards are the player's when the slot is collected after its time,
	/// or at once when the slot is skipped for its hard price (a hard a started minute). One
	/// conversion slot turns shards of one tier into another's by the constants' rates.
	/// </summary>
	internal sealed partial class Routes
	{
		/// <summary>
		/// The contract's production time; a test may shorten it.
		/// </summary>
		public long WorkshopContractMillis = 60000;

		private readonly List<WorkshopComponentMessage> _workshopComponents = new List<WorkshopComponentMessage>
		{
			WorkshopComponent("shard_mech_scout", 1, "pack_scout", 10, 100),
			WorkshopComponent("shard_mech_heavy", 2, "pack_heavy", 5, 300)
		};

		private readonly Dictionary<string, int> _workshopShards = new Dictionary<string, int>
		{
			{ "shard_mech_scout", 0 },
			{ "shard_mech_heavy", 0 }
		};

		private readonly List<WorkshopSlotStatusMessage> _workshopSlots = new List<WorkshopSlotStatusMessage>
		{
			new WorkshopSlotStatusMessage { SlotId = 0, AvailableFromLevel = 1, LastOrderedItemId = "pack_scout" },
			new WorkshopSlotStatusMessage { SlotId = 1, AvailableFromLevel = 1, LastOrderedItemId = "pack_scout" }
		};

		private readonly List<WorkshopSlotStatusMessage> _conversionSlots = new List<WorkshopSlotStatusMessage>
		{
			new WorkshopSlotStatusMessage { SlotId = 0, AvailableFromLevel = 1 }
		};

		/// <summary>
		/// The conversion rates by tier (row: source, column: target): four tier 1 shards give a
		/// tier 2 one; the price is the commission on the source shards' soft worth.
		/// </summary>
		private readonly WorkshopConstants _workshopConstants = new WorkshopConstants
		{
			Double2DListMessage = new Double2DListMessage
			{
				Lists = new List<DoubleListMessage>
				{
					new DoubleListMessage { Doubles = new List<double> { 1, 0.25 } },
					new DoubleListMessage { Doubles = new List<double> { 4, 1 } }
				}
			},
			SellPriceModifier = 1,
			Commission = 0.1,
			MinConversionPrice = 10,
			HardToSoftExchangeRate = 100,
			TimeModifier = 1,
			CancelCoefficient = 0.5
		};

		private void AddWorkshopRoutes()
		{
			_handlers["workshop/skip-ads"] = (p, read) => SkipSlotByAd((WorkshopExecuteMessage)read(typeof(WorkshopExecuteMessage)));
			_handlers["workshop/purchase"] = (p, read) => PurchasePack((WorkshopExecuteMessage)read(typeof(WorkshopExecuteMessage)));
			_handlers["workshop/buy-missed"] = (p, read) => new ErrorMessage(ResponseError.WRONG_STATE) { error = "No workshop component sells its missing shards" };
			_handlers["workshop/convert"] = (p, read) => Convert((WorkshopConversionMessage)read(typeof(WorkshopConversionMessage)));
			_handlers["workshop/conversion/collect"] = (p, read) => CollectConversion((IntList)read(typeof(IntList)));
			_handlers["workshop/conversion/skip"] = (p, read) => SkipConversion((IntBean)read(typeof(IntBean)));
			_handlers["workshop/get"] = (p, read) => Workshop();
			_handlers["workshop/execute"] = (p, read) => StartContract((WorkshopExecuteMessage)read(typeof(WorkshopExecuteMessage)));
			_handlers["workshop/collect"] = (p, read) => CollectSlots((IntList)read(typeof(IntList)));
			_handlers["workshop/skip"] = (p, read) => SkipSlot((IntBean)read(typeof(IntBean)));
			_handlers["workshop/cancel"] = (p, read) => CancelSlots((IntList)read(typeof(IntList)));
			_handlers["workshop/clear"] = (p, read) => ClearSlots((IntList)read(typeof(IntList)));
		}

		private static WorkshopComponentMessage WorkshopComponent(string shardId, int tier, string packId, int amount, long softPrice)
		{
			return new WorkshopComponentMessage
			{
				ShardId = shardId,
				ShardType = "MECH",
				Tier = tier,
				AvailableFromPlayerLevel = 1,
				TotalAmount = 50,
				DefaultPackId = packId,
				TotalPurchasePrices = new List<IdWithLong>(),
				Components = new List<WorkshopComponentItemsMessage>
				{
					new WorkshopComponentItemsMessage
					{
						ItemId = packId,
						Amount = amount,
						Available = true,
						Duration = 60000,
						Price = new List<IdWithLong> { new IdWithLong { id = "SOFT", value = softPrice } },
						BuyPrice = new List<IdWithLong> { new IdWithLong { id = "HARD", value = amount * 2 } }
					}
				}
			};
		}

		/// <summary>
		/// The workshop as it is now; a running slot carries its skip price for the time left.
		/// </summary>
		private WorkshopMessage Workshop()
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			foreach (var slot in _workshopSlots.Concat(_conversionSlots))
				slot.SkipPrices = slot.ReadyTime > now ? new List<IdWithLong> { new IdWithLong { id = "HARD", value = SkipHard(slot, now) } } : new List<IdWithLong>();
			var statuses = new List<WorkshopComponentStatusMessage>();
			foreach (var shard in _workshopShards)
				statuses.Add(new WorkshopComponentStatusMessage { ShardId = shard.Key, AvailableAmount = shard.Value });
			return new WorkshopMessage
			{
				WorkshopLevel = 1,
				Components = _workshopComponents,
				ComponentStatus = statuses,
				Slots = _workshopSlots,
				ConversionSlots = _conversionSlots,
				LastOrders = new List<WorkshopLastOrderMessage>(),
				Constants = _workshopConstants,
				VideoAd = new VideoAdStateMessage { WorkshopBoostMinutes = 30 },
				PlayerWalletState = new PlayerWalletState { Soft = Data.Player.softMoney, Hard = Data.Player.hardMoney }
			};
		}

		private static long SkipHard(WorkshopSlotStatusMessage slot, long now)
		{
			return (slot.ReadyTime - now + 59999) / 60000;
		}

		/// <summary>
		/// Starts the shard's contract in an idle slot for the contract's soft price.
		/// </summary>
		private object StartContract(WorkshopExecuteMessage order)
		{
			var slot = order == null || order.SlotId == null ? null : _workshopSlots.Find(s => s.SlotId == order.SlotId.Value);
			if (slot == null)
				return new ErrorMessage(ResponseError.NO_SUCH_SLOT_NUMBER) { error = "No workshop slot" };
			if (!string.IsNullOrEmpty(slot.ItemId))
				return new ErrorMessage(ResponseError.WRONG_STATE) { error = "Workshop slot " + slot.SlotId + " is busy" };
			var pack = Pack(order.ShardId, order.ItemId);
			if (pack == null)
				return new ErrorMessage(ResponseError.WRONG_ARGUMENT) { error = "No contract " + order.ItemId + " for " + order.ShardId };
			long price = pack.Price[0].value;
			if (Data.Player.softMoney < price)
				return new ErrorMessage(ResponseError.NOT_ENOUGH_MONEY) { error = "The contract costs " + price };
			Data.Player.softMoney -= price;
			slot.ItemId = pack.ItemId;
			slot.ShardId = order.ShardId;
			slot.Amount = pack.Amount;
			slot.StartTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			slot.ReadyTime = slot.StartTime + WorkshopContractMillis;
			return Workshop();
		}

		/// <summary>
		/// Gives the shards of finished slots and frees them; a slot still running or idle is refused.
		/// </summary>
		private object CollectSlots(IntList slots)
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			var collected = new List<WorkshopSlotStatusMessage>();
			foreach (int id in slots == null || slots.ints == null ? new int[0] : slots.ints)
			{
				var slot = _workshopSlots.Find(s => s.SlotId == id);
				if (slot == null || string.IsNullOrEmpty(slot.ItemId) || slot.ReadyTime > now)
					return new ErrorMessage(ResponseError.WRONG_STATE) { error = "Workshop slot " + id + " has nothing finished" };
				collected.Add(slot);
			}
			collected.ForEach(FreeSlot);
			return Workshop();
		}

		/// <summary>
		/// Finishes a running slot now for its hard price and gives its shards.
		/// </summary>
		private object SkipSlot(IntBean slotId)
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			var slot = slotId == null ? null : _workshopSlots.Find(s => s.SlotId == slotId.value);
			if (slot == null || string.IsNullOrEmpty(slot.ItemId) || slot.ReadyTime <= now)
				return new ErrorMessage(ResponseError.WRONG_STATE) { error = "No running workshop slot to skip" };
			long price = SkipHard(slot, now);
			if (Data.Player.hardMoney < price)
				return new ErrorMessage(ResponseError.NOT_ENOUGH_MONEY) { error = "The skip costs " + price + " hard" };
			Data.Player.hardMoney -= (int)price;
			FreeSlot(slot);
			return Workshop();
		}

		/// <summary>
		/// A shard's contract by its id; null for none.
		/// </summary>
		private WorkshopComponentItemsMessage Pack(string shardId, string itemId)
		{
			var component = _workshopComponents.Find(c => c.ShardId == shardId);
			return component == null ? null : component.Components.Find(x => x.ItemId == itemId);
		}

		/// <summary>
		/// Stops running slots; the cancel coefficient's share of their contracts' soft price is
		/// given back.
		/// </summary>
		private object CancelSlots(IntList slots)
		{
			foreach (int id in slots == null || slots.ints == null ? new int[0] : slots.ints)
			{
				var slot = _workshopSlots.Find(s => s.SlotId == id);
				if (slot == null || string.IsNullOrEmpty(slot.ItemId))
					continue;
				Data.Player.softMoney += (long)(Pack(slot.ShardId, slot.ItemId).Price[0].value * _workshopConstants.CancelCoefficient);
				ClearSlot(slot);
			}
			return Workshop();
		}

		/// <summary>
		/// Forgets the last order of idle slots.
		/// </summary>
		private object ClearSlots(IntList slots)
		{
			foreach (int id in slots == null || slots.ints == null ? new int[0] : slots.ints)
			{
				var slot = _workshopSlots.Find(s => s.SlotId == id);
				if (slot != null && string.IsNullOrEmpty(slot.ItemId))
					slot.LastOrderedItemId = null;
			}
			return Workshop();
		}

		/// <summary>
		/// A watched video takes the video state's minutes off a running slot.
		/// </summary>
		private object SkipSlotByAd(WorkshopExecuteMessage order)
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			var slot = order == null || order.SlotId == null ? null : _workshopSlots.Find(s => s.SlotId == order.SlotId.Value);
			if (slot == null || string.IsNullOrEmpty(slot.ItemId) || slot.ReadyTime <= now)
				return new ErrorMessage(ResponseError.WRONG_STATE) { error = "No running workshop slot to speed up" };
			slot.ReadyTime = Math.Max(now, slot.ReadyTime - 30 * 60000L);
			return Workshop();
		}

		/// <summary>
		/// Buys a contract's shards at once for its hard buy price.
		/// </summary>
		private object PurchasePack(WorkshopExecuteMessage order)
		{
			var pack = order == null ? null : Pack(order.ShardId, order.ItemId);
			if (pack == null)
				return new ErrorMessage(ResponseError.WRONG_ARGUMENT) { error = "No contract to buy" };
			long price = pack.BuyPrice[0].value;
			if (Data.Player.hardMoney < price)
				return new ErrorMessage(ResponseError.NOT_ENOUGH_MONEY) { error = "The contract costs " + price + " hard" };
			Data.Player.hardMoney -= (int)price;
			_workshopShards[order.ShardId] += pack.Amount;
			return Workshop();
		}

		/// <summary>
		/// Starts converting source shards into target ones in an idle conversion slot: the source
		/// shards (at least the rate asks) and the soft price are taken now.
		/// </summary>
		private object Convert(WorkshopConversionMessage conversion)
		{
			var slot = conversion == null || conversion.SlotId == null ? _conversionSlots.Find(s => s.StartTime == 0) : _conversionSlots.Find(s => s.SlotId == conversion.SlotId.Value);
			if (slot == null || slot.StartTime != 0)
				return new ErrorMessage(ResponseError.WRONG_STATE) { error = "No free conversion slot" };
			var source = _workshopComponents.Find(c => c.ShardId == conversion.SourceShardId);
			var target = _workshopComponents.Find(c => c.ShardId == conversion.TargetShardId);
			if (source == null || target == null || conversion.TargetShardAmount <= 0)
				return new ErrorMessage(ResponseError.WRONG_ARGUMENT) { error = "No such conversion" };
			double rate = _workshopConstants.Double2DListMessage.Lists[source.Tier - 1].Doubles[target.Tier - 1];
			if (conversion.SourceShardAmount * rate < conversion.TargetShardAmount)
				return new ErrorMessage(ResponseError.WRONG_ARGUMENT) { error = "Too few source shards for the target" };
			long price = conversion.PurchasePrice == null || conversion.PurchasePrice.Count == 0 ? 0 : conversion.PurchasePrice[0].value;
			if (price < _workshopConstants.MinConversionPrice)
				return new ErrorMessage(ResponseError.WRONG_ARGUMENT) { error = "The conversion costs at least " + _workshopConstants.MinConversionPrice };
			if (_workshopShards[source.ShardId] < conversion.SourceShardAmount)
				return new ErrorMessage(ResponseError.NOT_ENOUGH_MONEY) { error = "Too few " + source.ShardId };
			if (Data.Player.softMoney < price)
				return new ErrorMessage(ResponseError.NOT_ENOUGH_MONEY) { error = "The conversion costs " + price };
			Data.Player.softMoney -= price;
			_workshopShards[source.ShardId] -= conversion.SourceShardAmount;
			slot.SourceShardId = source.ShardId;
			slot.SourceShardAmount = conversion.SourceShardAmount;
			slot.ShardId = target.ShardId;
			slot.Amount = conversion.TargetShardAmount;
			slot.StartTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			slot.ReadyTime = slot.StartTime + conversion.DurationSec * 1000;
			return Workshop();
		}

		private object CollectConversion(IntList slots)
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			foreach (int id in slots == null || slots.ints == null ? new int[0] : slots.ints)
			{
				var slot = _conversionSlots.Find(s => s.SlotId == id);
				if (slot == null || slot.StartTime == 0 || slot.ReadyTime > now)
					return new ErrorMessage(ResponseError.WRONG_STATE) { error = "Conversion slot " + id + " has nothing finished" };
			}
			foreach (int id in slots.ints)
				FreeConversion(_conversionSlots.Find(s => s.SlotId == id));
			return Workshop();
		}

		private object SkipConversion(IntBean slotId)
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			var slot = slotId == null ? null : _conversionSlots.Find(s => s.SlotId == slotId.value);
			if (slot == null || slot.StartTime == 0 || slot.ReadyTime <= now)
				return new ErrorMessage(ResponseError.WRONG_STATE) { error = "No running conversion to skip" };
			long price = SkipHard(slot, now);
			if (Data.Player.hardMoney < price)
				return new ErrorMessage(ResponseError.NOT_ENOUGH_MONEY) { error = "The skip costs " + price + " hard" };
			Data.Player.hardMoney -= (int)price;
			FreeConversion(slot);
			return Workshop();
		}

		private void FreeConversion(WorkshopSlotStatusMessage slot)
		{
			_workshopShards[slot.ShardId] += slot.Amount;
			slot.SourceShardId = null;
			slot.SourceShardAmount = 0;
			slot.ShardId = null;
			slot.Amount = 0;
			slot.StartTime = 0;
			slot.ReadyTime = 0;
		}

		private void FreeSlot(WorkshopSlotStatusMessage slot)
		{
			_workshopShards[slot.ShardId] += slot.Amount;
			ClearSlot(slot);
		}

		private static void ClearSlot(WorkshopSlotStatusMessage slot)
		{
			slot.LastOrderedItemId = slot.ItemId;
			slot.ItemId = null;
			slot.ShardId = null;
			slot.Amount = 0;
			slot.ReadyTime = 0;
			slot.StartTime = 0;
		}
	}
}
