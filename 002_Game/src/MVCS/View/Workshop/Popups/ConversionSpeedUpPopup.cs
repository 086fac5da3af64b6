/*
 * Speed-up popup for a conversion slot. The mediator looks up the slot's conversion data and the
 * target shard's component data before the base class runs UpdatePopup, and the view then shows
 * the incoming shards, the owned progress and a countdown to ReadyTime. A skip is sent as
 * SkipConversionSlot for the slot, using the base's shared promise.
 */
using BattleMechs.Client.Message.Gacha.Reward;
using GameUI;
using MVCS.Controller;
using MVCS.Model;
using Solvovel.App.Utils;
using RSG;
using UnityEngine;
using Zenject;

namespace MVCS.View.Workshop.Popups
{
    public class ConversionSpeedUpPopup : AbstractWorkshopSpeedUpPopup
    {
        public ConversionSpeedUpPopup()
        {
        }

        public static void Create() =>
            UIUtils.InstantinateElement("UI/Popups/Workshop/ConversionSpeedUpPopup", null);

        /// <summary>
        /// Fills in the skip price, a SHARD reward of the target amount, and progress for available
        /// and total plus the incoming amount. It then restarts the countdown to ReadyTime.
        /// </summary>
        public void SetData(WorkshopConversionData conversionData, WorkshopComponentData component)
        {
            SpeedUpButton.CurrencyView.SetData(conversionData.SkipPrice);
            Reward.SetData(new ContentItemInfo()
            {
                Id = conversionData.TargetShardId,
                Type = "SHARD",
                Value = conversionData.TargetShardsAmount
            });
            ShardProgress.SetData(component.AvailableAmount, component.TotalAmount, conversionData.TargetShardsAmount);
            ResetTimer(conversionData.ReadyTime);
        }
    }

    public class ConversionSpeedUpPopupMediator : AbstractWorkshopSpeedUpPopupMediator
    {
        /// <summary>
        /// The concrete view is injected here as well, because SetData needs the
        /// conversion-specific signature.
        /// </summary>
        [Inject] private ConversionSpeedUpPopup _view;

        [Inject] private SkipConversionSlot _skipConversionSlot;

        private WorkshopConversionData _conversionData;
        private WorkshopComponentData _contract;

        protected override string CurrencyConversionReason => $"conversion/skip/{SlotId}";

        protected override string CurrencyConversionSource => "workshop/conversion";

        /// <summary>
        /// The lookups must come before base.OnRegister, since the base calls UpdatePopup, which
        /// reads _conversionData through IsStillRunning and SetData.
        /// </summary>
        public override void OnRegister()
        {
            _conversionData = WorkshopService.Model.ConversionSlotsData[SlotId];
            _contract = WorkshopService.Model.Components[_conversionData.TargetShardId];
            base.OnRegister();
        }

        protected override IPromise Dispatch()
        {
            _skipConversionSlot.Dispatch(SlotId, Promise);
            return Promise;
        }

        /// <summary>
        /// The price is refreshed at the moment of the skip, not taken from what the view shows.
        /// </summary>
        protected override CurrencyCount GetPrice() => _conversionData.SlotData.UpdateAndGetSkipPrice();

        protected override void SetData() => _view.SetData(_conversionData, _contract);

        /// <summary>
        /// Compares against server time, so a finished conversion closes the popup when it is
        /// opened.
        /// </summary>
        protected override bool IsStillRunning() => _conversionData.ReadyTime > ServerTimeUtils.currentServerTime;
    }
}
