using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Workshop;
using System.Collections.Generic;
using RSG;

namespace RestClient
{
	/// <summary>
	/// Client for the "workshop" endpoints: the player's workshop (its components, production and
	/// conversion slots); each call answers the workshop as the server has it after the call.
	/// </summary>
	public class WorkshopResource : PromiseResource
	{
		public WorkshopResource() : base("workshop") {}

		public IPromise<WorkshopMessage> GetWorkshopInfo()
		{
			return DoGet<WorkshopMessage>("get");
		}

		/// <summary>
		/// Starts the component's contract (its item id) in the slot.
		/// </summary>
		public IPromise<WorkshopMessage> ExecuteProduction(string shardId, string itemId, int slotId)
		{
			return DoPost<WorkshopMessage>("execute", new WorkshopExecuteMessage { ShardId = shardId, ItemId = itemId, SlotId = slotId });
		}

		/// <summary>
		/// Takes the finished products of the slots into the player's shards.
		/// </summary>
		public IPromise<WorkshopMessage> CollectSlot(int[] slots)
		{
			return DoPost<WorkshopMessage>("collect", new IntList { ints = slots });
		}

		public IPromise<WorkshopMessage> ClearSlots(int[] slots)
		{
			return DoPost<WorkshopMessage>("clear", new IntList { ints = slots });
		}

		/// <summary>
		/// Finishes the slot's production now for its skip price.
		/// </summary>
		public IPromise<WorkshopMessage> SpeedUpContract(int slotId)
		{
			return DoPost<WorkshopMessage>("skip", new IntBean { value = slotId });
		}

		public IPromise<WorkshopMessage> SpeedUpContractByAds(int slotId, string shardId)
		{
			return DoPost<WorkshopMessage>("skip-ads", new WorkshopExecuteMessage { ShardId = shardId, SlotId = slotId });
		}

		public IPromise<WorkshopMessage> CancelProduction(int[] slots)
		{
			return DoPost<WorkshopMessage>("cancel", new IntList { ints = slots });
		}

		public IPromise<WorkshopMessage> PurchaseComponent(string shardId, string contractItemId)
		{
			return DoPost<WorkshopMessage>("purchase", new WorkshopExecuteMessage { ShardId = shardId, ItemId = contractItemId });
		}

		/// <summary>
		/// Buys the shards the component lacks at the price the client shows.
		/// </summary>
		public IPromise<WorkshopMessage> BuyMissedComponents(string shardId, List<IdWithLong> price)
		{
			return DoPost<WorkshopMessage>("buy-missed", new WorkshopPurchaseMissedShardsMessage { ShardId = shardId, PurchasePrice = price });
		}

		public IPromise<WorkshopMessage> ExecuteConversion(WorkshopConversionMessage conversion)
		{
			return DoPost<WorkshopMessage>("convert", conversion);
		}

		public IPromise<WorkshopMessage> CollectConversion(int[] slots)
		{
			return DoPost<WorkshopMessage>("conversion/collect", new IntList { ints = slots });
		}

		public IPromise<WorkshopMessage> SpeedUpConversion(int slotId)
		{
			return DoPost<WorkshopMessage>("conversion/skip", new IntBean { value = slotId });
		}
	}
}
