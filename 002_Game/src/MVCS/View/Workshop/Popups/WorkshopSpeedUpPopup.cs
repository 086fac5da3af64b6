using BattleMechs.Client.Message.Gacha.Reward;
using MVCS.Controller;
using MVCS.Model;
using RSG;
using Zenject;

namespace MVCS.View.Workshop.Popups
{
	/// <summary>
	/// Offers to finish a running workshop slot now for its hard skip price; it counts down to the
	/// slot's ready time and closes then.
	/// </summary>
	public class WorkshopSpeedUpPopup : AbstractWorkshopSpeedUpPopup
	{
		public static void Create() =>
			UIUtils.InstantinateElement("UI/Popups/Workshop/WorkshopSpeedUpPopup", null);

		public void SetData(WorkshopSlotData slot)
		{
			// The initial price; the timer overwrites it every tick with the cost for the time left.
			SpeedUpButton.CurrencyView.SetData(slot.UpdateAndGetSkipPrice());
			Reward.SetData(new ContentItemInfo
			{
				Id = slot.ShardId,
				Type = "SHARD",
				Value = slot.Amount
			});
			if (slot.ComponentData != null)
				ShardProgress.SetData(slot.ComponentData.AvailableAmount, slot.ComponentData.TotalAmount, slot.Amount);
			ResetTimer(slot.ReadyTime);
		}
	}

	public class WorkshopSpeedUpPopupMediator : AbstractWorkshopSpeedUpPopupMediator
	{
		[Inject] private WorkshopSpeedUpPopup _view;
		[Inject] private SkipWorkshopSlot _skipWorkshopSlot;

		private WorkshopSlotData _slot;

		protected override string CurrencyConversionReason => $"workshop/skip/{SlotId}";

		protected override string CurrencyConversionSource => "workshop";

		public override void OnRegister()
		{
			// Read before base.OnRegister, which calls IsStillRunning and SetData.
			_slot = WorkshopService.Model.Slots[SlotId];
			base.OnRegister();
		}

		protected override IPromise Dispatch()
		{
			_skipWorkshopSlot.Dispatch(SlotId, Promise);
			return Promise;
		}

		protected override CurrencyCount GetPrice() => _slot.UpdateAndGetSkipPrice();

		protected override void SetData() => _view.SetData(_slot);

		protected override bool IsStillRunning() => _slot.ReadyTime > ServerTimeUtils.currentServerTime;
	}
}
