/*
 * Keeps the client's workshop state in step with the server and drives the workshop badge. The
 * full workshop is fetched once and cached in the injected model. Each slot, contract, conversion
 * or purchase action then calls the workshop resource and merges the returned diff through
 * UpdateModel, which also recomputes the status. The status holds the count ready to collect and
 * the next ready time, and can also come from the garage message. Whenever the status changes, a
 * one-shot timer is re-armed for the next ready time and the badge signal is dispatched.
 */
using System;
using System.Linq;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Workshop;
using Game.Core;
using Game.Mail;
using GameUI;
using MVCS.Model;
using MVCS.Services.Player;
using Solvovel.App.Utils;
using Solvovel.App.Utils.Extensions;
using RestClient;
using RSG;
using Scripts.Utils;
using UnityEngine;
using Zenject;

namespace MVCS.Services
{
    public class WorkshopService : IDisposable, IInitializable, IMailSubscriber<WalletManyShardsChangedMailMessage>
    {
        [Inject]
        private WorkshopBadgeUpdate _workshopUpdateSignal;
        [Inject]
        private PlayerService _player;
        [Inject]
        private WorkshopResource _workshopResource;
        [Inject]
        private WorkshopModel _model;
        [Inject]
        private IWalletService _wallet;
        [Inject]
        private IScreenManager _screenManager;
        
        /// <summary>
        /// Set once a full fetch has been applied to the model and cleared by any failed action, so
        /// the next LoadWorkshopInfo fetches afresh. It also decides how the timer handler rebuilds
        /// the status.
        /// </summary>
        private bool _isCached;
        /// <summary>
        /// Stopped before a new timer starts and on Dispose, so this service keeps at most one
        /// pending timer.
        /// </summary>
        private Coroutine _updateRoutine;

        public bool IsWorkshopSupported => _player.CustomParams.Workshop20Enabled;
        public bool IsWorkshopEnabled => _player.Level >= _player.CustomParams.WorkshopActivateLevel;
        public bool IsBuyMissedPartsEnabled => _player.CustomParams.WorkshopFastPurchaseEnabled;
        /// <summary>
        /// Stays true while any conversion slot still has progress, even with the flag off.
        /// </summary>
        public bool IsConversionEnabled => _player.CustomParams.WorkshopConversionEnabled || _model.ConversionSlots.HaveProgressInSlots();
        public IWorkshopModel Model => _model;

        public WorkshopStatusMessage Status { get; private set; }

        public void Initialize()
        {
            MailMessenger.Subscribe(this);
        }

        public void Apply(GarageMessage fullGarageInfo)
        {
            UpdateStatus(fullGarageInfo.WorkshopStatusMessage);
        }
        
        /// <summary>
        /// Cancels the old timer and, when the new status is not null, arms a timer for its next
        /// ready time. The badge signal fires in every case.
        /// </summary>
        private void UpdateStatus(WorkshopStatusMessage status)
        {
            Status = status;
            _updateRoutine.TryStop();

            Status.May(x => StartUpdateTimer());

            _workshopUpdateSignal.Dispatch();
        }
        
        /// <summary>
        /// Rebuilds the status from the slots without a server call. Slots with no shard are
        /// skipped, and a slot whose ready time has passed counts as collectable. The earliest
        /// ready time among the rest becomes the next time, or 0 if none is pending. Example: ready
        /// times now-5, now+30000 and now+12000 give ReadyToCollect 1 and a next time of now+12000.
        /// </summary>
        public void UpdateStatusFromModel()
        {
            var readyToCollect = 0;
            long? nextProductionReadyTime = null;
            var now = ServerTimeUtils.currentServerTime;
            
            foreach (var slot in _model.Slots)
            {
                if (slot.ShardId.IsNullOrEmpty()) continue;

                var readyTime = slot.ReadyTime;
                if (readyTime < now)
                {
                    readyToCollect++;
                    continue;
                }
                
                nextProductionReadyTime = nextProductionReadyTime != null ?
                    Math.Min(nextProductionReadyTime.Value, readyTime) : readyTime;
            }
            
            var status = new WorkshopStatusMessage
            {
                NextProductionReadyTime = nextProductionReadyTime ?? 0,
                ReadyToCollect = readyToCollect
            };
            
            UpdateStatus(status);
        }

        /// <summary>
        /// The time left is divided by 1000, so both times are taken as milliseconds: a ready time
        /// 90000 ahead waits 90 seconds. A zero, negative or past time arms nothing.
        /// </summary>
        private void StartUpdateTimer()
        {
            var secondsLeft = Status.NextProductionReadyTime - ServerTimeUtils.currentServerTime;
            if (secondsLeft <= 0) return;

            var seconds = secondsLeft / 1000;
            var routine = TimerUtils.WaitFor(seconds, UpdateStatusHandler);
            _updateRoutine = CoroutineUtils.TryStart(routine);
        }

        /// <summary>
        /// Runs when the timer ends and marks one item collectable with no next time. With the
        /// model cached, the status is recomputed from the slots, which overwrites these values and
        /// may arm a new timer. Otherwise the marked status is applied as is, and its -1 time keeps
        /// StartUpdateTimer from arming again.
        /// </summary>
        private void UpdateStatusHandler()
        {
            Status.NextProductionReadyTime = -1;
            Status.ReadyToCollect = 1;

            if (_isCached)
            {
                UpdateStatusFromModel();
            }
            else
            {
                UpdateStatus(Status);
            }

            _workshopUpdateSignal.Dispatch();
        }

        /// <summary>
        /// If either shard has no component, this logs and returns null. Otherwise the model's
        /// converter works out the conversion from both components, the wanted target amount and
        /// the source shard's server price info.
        /// </summary>
        public WorkshopConversionMessage GetConversionInfo(string sourceShardId, string targetShardId, int targetAmount)
        {
            WorkshopComponentData sourceData;
            WorkshopComponentData targetData;
            if (!_model.Components.TryGetValue(sourceShardId, out sourceData) ||
                !_model.Components.TryGetValue(targetShardId, out targetData))
            {
                Debug.LogErrorFormat("[WorkshopModel] Cant find shard component for {0} or {1} while getting conversion info", sourceShardId, targetShardId);
                return null;
            }

            var sourcePrice = PlayerContext.ShardsService.GetShardServerInfo(sourceData.ShardId);
            return _model.Converter.CalculateConversionValues(sourceData, targetData, targetAmount, sourcePrice);
        }

        /// <summary>
        /// Resolves at once when the workshop is unsupported; otherwise it turns the typed load
        /// into an untyped promise that carries its error.
        /// </summary>
        public IPromise LoadWorkshopIfSupported()
        {
            if (IsWorkshopSupported)
            {
                var promise = new Promise();
                LoadWorkshopInfo().Then(x => promise.Resolve()).Catch(ex => promise.Reject(ex));
                return promise;
            }
            return Promise.Resolved();
        }

        /// <summary>
        /// Once a full fetch has been applied, the cached model is returned without a request.
        /// Until then, and again after a failure clears the cache, each call fetches the full
        /// workshop.
        /// </summary>
        public IPromise<WorkshopModel> LoadWorkshopInfo()
        {
            if (_isCached) return Promise<WorkshopModel>.Resolved(_model);
            return _workshopResource.GetWorkshopInfo()
                .Then(ApplyAndCacheModel);
        }

        private WorkshopModel ApplyAndCacheModel(WorkshopMessage message)
        {
            _model.Apply(message);
            _isCached = true;
            return _model;
        }

        /// <summary>
        /// The status is recomputed last so it reflects the merged slots.
        /// </summary>
        private void UpdateModel(WorkshopMessage workshop, bool applySelectedShard = false, bool fireUpdateEvent = false)
        {
            _model.ApplyDiff(workshop, applySelectedShard);
            MenuContext.VideoAdStateService.Apply(workshop);
            _wallet.Apply(workshop, fireUpdateEvent);
            UpdateStatusFromModel();
        }
        
        /// <summary>
        /// An empty itemId falls back to the contract selected for this shard in the model. This
        /// and each action below pass the result through UpdateModel, end as an untyped promise and
        /// clear the cache on failure.
        /// </summary>
        public IPromise RunContract(string shardId, string itemId, int slotId)
        {
            var contractItemId = itemId.IsNullOrEmpty() ? _model.GetSelectedContract(shardId).ItemId : itemId;
            return _workshopResource.ExecuteProduction(shardId, contractItemId, slotId)
                .Then(workshop =>
                {
                    UpdateModel(workshop, applySelectedShard: true);
                })
                .Then(workshop => Promise.Resolved())
                .Catch(SmthingWrongHandler);
        }

        public IPromise CollectContract(int[] slots)
        {
            return _workshopResource.CollectSlot(slots)
                .Then(workshop =>
                {
                    UpdateModel(workshop);
                })
                .Then(workshop => Promise.Resolved())
                .Catch(SmthingWrongHandler);
        }

        /// <summary>
        /// Drops any marked index whose slot is no longer Empty; RemoveAll edits the model's own
        /// list. With nothing left, no request is made. The list is emptied once the request chain
        /// completes.
        /// </summary>
        public void SaveClearedSlots()
        {
            var slots = _model.ClearedSlots;
            
            slots.RemoveAll(x => _model.Slots[x].GetSlotState() != WorkshopSlotData.SlotState.Empty);
            if (slots.Count == 0) return;
            
            _workshopResource.ClearSlots(slots.ToArray())
                .Then(workshop =>
                {
                    UpdateModel(workshop);
                })
                .Then(workshop => Promise.Resolved())
                .Done(() => _model.ClearedSlots.Clear());
        }

        public IPromise SkipContract(int slotId)
        {
            return _workshopResource.SpeedUpContract(slotId)
                .Then(workshop =>
                {
                    UpdateModel(workshop);
                })
                .Then(workshop => Promise.Resolved())
                .Catch(SmthingWrongHandler);
        }

        public IPromise CancelContract(int slotId)
        {
            return _workshopResource.CancelProduction(new [] { slotId })
                .Then(workshop =>
                {
                    UpdateModel(workshop);
                })
                .Then(workshop => Promise.Resolved())
                .Catch(SmthingWrongHandler);
        }

        public IPromise SpeedUpByAds(WorkshopSlotData slot)
        {
            return _workshopResource.SpeedUpContractByAds(slot.SlotId, slot.ShardId)
                .Then(workshop =>
                {
                    UpdateModel(workshop);
                })
                .Then(workshop => Promise.Resolved())
                .Catch(SmthingWrongHandler);
        }

        public IPromise PurchaseComponent(string shardId, string contractItemId)
        {
            return _workshopResource.PurchaseComponent(shardId, contractItemId)
                .Then(workshop =>
                {
                    UpdateModel(workshop, true);
                })
                .Then(workshop => Promise.Resolved())
                .Catch(SmthingWrongHandler);
        }

        /// <summary>
        /// Sends the component's current purchase price, and passes fireUpdateEvent true so the
        /// wallet fires its update event.
        /// </summary>
        public IPromise BuyMissedComponents(string shardId)
        {
            return _workshopResource.BuyMissedComponents(shardId, _model.Components[shardId].GetPurchasePrice())
                .Then(workshop =>
                {
                    UpdateModel(workshop, false, true);
                })
                .Then(workshop => Promise.Resolved())
                .Catch(BuyMissedComponentsFailHandler);
        }

        public IPromise RunConversion(string shardId, string targetShardId, int targetAmount)
        {
            var conversion = GetConversionInfo(shardId, targetShardId, targetAmount);
            return _workshopResource.ExecuteConversion(conversion)
                .Then(workshop =>
                {
                    UpdateModel(workshop, true);
                })
                .Then(workshop => Promise.Resolved())
                .Catch(SmthingWrongHandler);
        }

        public IPromise CollectConversion(int[] slots)
        {
            return _workshopResource.CollectConversion(slots)
                .Then(workshop =>
                {
                    UpdateModel(workshop);
                })
                .Then(workshop => Promise.Resolved())
                .Catch(SmthingWrongHandler);
        }

        public IPromise SkipConversion(int slotId)
        {
            return _workshopResource.SpeedUpConversion(slotId)
                .Then(workshop =>
                {
                    UpdateModel(workshop);
                })
                .Then(workshop => Promise.Resolved())
                .Catch(SmthingWrongHandler);
        }

        /// <summary>
        /// Clears the cache, logs, and shows a localized popup whose action opens the Garage
        /// screen.
        /// </summary>
        private void BuyMissedComponentsFailHandler(Exception exception)
        {
            SmthingWrongHandler(exception);
            Debug.LogError("Error occured while requesting in Workshop Resource in buy mised components: " + exception);
            UniversalPopup.CreateSimple(
                Game.Localization.Localization.GetText("workshop.cannot_buy_item", false),
                () => { _screenManager.ShowScreen(ScreensManager.Screens.Garage, null); },
                "UI/Popups/Workshop/WorkshopErrorPopup");
        }
        
        private void SmthingWrongHandler(Exception _) => 
            _isCached = false;

        /// <summary>
        /// Needs the fast-purchase flag and a component for the shard with non-empty total purchase
        /// prices.
        /// </summary>
        public bool CanBuyMissedParts(string shardId) => IsBuyMissedPartsEnabled && _model.Components.GetSafe(shardId).May(x => !x.TotalPurchasePrices.IsNullOrEmpty());
        
        public void MailReceived(WalletManyShardsChangedMailMessage message)
        {
            _model.ApplyDiff(message.ChangedShards);
        }

        public void Dispose()
        {
            _updateRoutine.TryStop();
            MailMessenger.Unsubscribe(this);
        }

        public bool IsEnoughForAssemble(string contentId)
        {
            var component = _model.Components[contentId];
            return component.CanBeAssembled();
        }

        /// <summary>
        /// Returns false when no components are loaded. Otherwise it compares the shard's unlock
        /// level with the global player level, not the injected player service.
        /// </summary>
        public bool CanProduce(string shardId)
        {
            if (_model.Components.IsNullOrEmpty()) return false;
            var component = _model.Components.GetSafe(shardId);
            return component.AvailableFromPlayerLevel <= global::Player.level;
        }
    }
}
