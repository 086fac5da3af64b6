// Stands in for the game server's workshop handlers: the player's workshop (its components, production slots and shard counts) in memory.
using System;
using System.Collections.Generic;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Player;
using BattleMechs.Client.Message.Workshop;

namespace GameServer
{
	/// <summary>
	/// The player's workshop: two shards with a contract each, two production slots. A contract is
	/// paid when it starts; its shards are the player's when the slot is collected after its time,
	/// or at once when the slot is skipped for its hard price (a hard a started minute).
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
			new WorkshopSlotStatusMessage { SlotId = 0, AvailableFromLevel = 1 },
			new WorkshopSlotStatusMessage { SlotId = 1, AvailableFromLevel = 1 }
		};

		private void AddWorkshopRoutes()
		{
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
						Price = new List<IdWithLong> { new IdWithLong { id = "SOFT", value = softPrice } },
						BuyPrice = new List<IdWithLong>()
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
			foreach (var slot in _workshopSlots)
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
				ConversionSlots = new List<WorkshopSlotStatusMessage>(),
				LastOrders = new List<WorkshopLastOrderMessage>(),
				Constants = new WorkshopConstants(),
				PlayerWalletState = new PlayerWalletState { Soft = Data.Player.softMoney, Hard = (int)Data.Player.hardMoney }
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
			var component = _workshopComponents.Find(c => c.ShardId == order.ShardId);
			var pack = component == null ? null : component.Components.Find(x => x.ItemId == order.ItemId);
			if (pack == null)
				return new ErrorMessage(ResponseError.WRONG_ARGUMENT) { error = "No contract " + order.ItemId + " for " + order.ShardId };
			long price = pack.Price[0].value;
			if (Data.Player.softMoney < price)
				return new ErrorMessage(ResponseError.NOT_ENOUGH_MONEY) { error = "The contract costs " + price };
			Data.Player.softMoney -= price;
			slot.ItemId = pack.ItemId;
			slot.ShardId = component.ShardId;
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
		/// Stops running slots; their contracts' price is not given back.
		/// </summary>
		private object CancelSlots(IntList slots)
		{
			foreach (int id in slots == null || slots.ints == null ? new int[0] : slots.ints)
			{
				var slot = _workshopSlots.Find(s => s.SlotId == id);
				if (slot != null)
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
