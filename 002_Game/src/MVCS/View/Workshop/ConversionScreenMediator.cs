/*
 * Mediates the workshop conversion screen for the first conversion slot. OnRegister wires the view
 * and model signals, then loads the workshop info behind a loading splash and passes the slot data
 * to the view. Picking items, changing amounts, converting, speeding up and collecting each go
 * through the workshop or wallet services, with the view's loading state on while a request runs.
 * All handlers share the slot data in _data, so they rely on the load having finished.
 */
using BattleMechs.Client.Message.Gacha.Reward;
using BattleMechs.Client.Message.Workshop;
using RSG;
using System;
using System.Collections.Generic;
using Game.Core;
using GameUI;
using MVCS.Controller;
using MVCS.Model;
using MVCS.Services;
using MVCS.Services.Player;
using MVCS.Utils;
using MVCS.View.Workshop.Popups;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.MVCS.Signal.v2;
using Solvovel.App.MVCS.View;
using Solvovel.App.Utils.DisposableManagement;
using Zenject;
using UIScreen = GameUI.UIScreen;

namespace MVCS.View.Workshop {
	
	public class ConversionScreenMediator : IMediator {
		[Inject]
		private ConversionScreenView _view;
		[Inject]
		private WorkshopService _workshopService;
		[Inject]
		private IWalletService _walletService;
		
		[Inject]
		private IScreenManager _screenManager;
		
		[Inject]
		private ShowBubbledWorkshopReward _onShowBubbledWorkshopReward;
		
		[Inject(Id = Solvovel.App.MVCS.Installer.MVCSInstallerKeys.ContextContainer)]
		private DiContainer _container;
		
		[Inject]
		private ShowWorkshopReward _showReward;
		
		[Inject]
		private WorkshopModel.Changed _onModelChanged;

		private WorkshopConversionData _data;

		public void OnRegister() {
			SetupSignals();

			LoadModel();
		}

		private void SetupSignals() {
			MvcsUtils.SetupSignal(_view.OnBack, ExitHandler, _view);
			MvcsUtils.SetupSignal(_view.OnHelp, HelpButtonClickHandler, _view);

			MvcsUtils.SetupSignal(_view.ChangeSourceItem, AddSource, _view);
			MvcsUtils.SetupSignal(_view.ChangeTargetItem, AddTarget, _view);
			
			MvcsUtils.SetupSignal<string, string, int>(_view.OnChangeItemsCount, ChangeAmountHandler, _view);
			
			MvcsUtils.SetupSignal<string, string, int>(_view.OnConvert, ConvertHandler, _view);
			
			MvcsUtils.SetupSignal<int>(_view.OnSpeedUp, SpeedUpHandler, _view);
			
			MvcsUtils.SetupSignal<int[]>(_view.OnCollect, CollectHandler, _view);
			
			MvcsUtils.SetupSignal<ContentItemInfo>(_onShowBubbledWorkshopReward, _view.ShowBubbledReward, _view);
			
			MvcsUtils.SetupSignal<WorkshopChange, bool>(_onModelChanged, ModelChanged, _view);
		}

		private void LoadModel() {
			_screenManager.ChangeLoadingSplashVisibility(true);
			// The splash is hidden on both success and failure. On failure _data stays unset.
			_workshopService.LoadWorkshopInfo().Done(WorkshopLoadedHandler, ex => _screenManager.ChangeLoadingSplashVisibility(false));
		}

		private void WorkshopLoadedHandler(IWorkshopModel workshopData) {
			_data = workshopData.ConversionSlotsData[0];
			
			_view.SetData(_data);
			_screenManager.ChangeLoadingSplashVisibility(false);
		}

		private void ModelChanged(WorkshopChange change, bool rebuildAll) {
			_view.OnModelChanged(change);
		}

		
		public void OnRemove() {
		}

		private void ExitHandler() {
			_view.OnBackPressed();
		}

		private static void HelpButtonClickHandler() {
			WorkshopHelpPopup.CreateConversionPopup();
		}
		
		private void AddSource() {
			ShowSelection(_data.SlotData.ShardId, true);
		}
		
		private void AddTarget() {
			ShowSelection(_data.SlotData.SourceShardId, false);
		}

		private void ShowSelection(string shardId, bool source) {
			// The request and the mode are rebound in the shared container before the screen is
			// shown, so the selection screen reads these values rather than those of an earlier
			// selection.
			_container.RebindId<ShardSelectionRequest>(ShardSelectionMode.Conversion)
				.FromInstance(new ShardSelectionRequest(_data.SlotId, shardId, source));
			
			_container.Rebind<ShardSelectionMode>().FromInstance(ShardSelectionMode.Conversion);
			UIScreen.Show(ScreensManager.Screens.WorkshopShardSelection);
		}

		private void ChangeAmountHandler(string sourceShardId, string targetShardId, int targetAmount) {
			var conversion = _workshopService.GetConversionInfo(sourceShardId, targetShardId, targetAmount);
			// The result is stored even when it is null, and it replaces the last conversion that
			// ConvertHandler reads its price from. The view is updated only for a non-null result.
			_data.LastConversionMessage = conversion;
			
			if (conversion != null) {
				_view.Apply(conversion);
			}
		}
		
		private void ConvertHandler(string shardId, string targetShardId, int targetAmount) {
			// Uses the price of the last conversion computed by ChangeAmountHandler, not a price
			// derived from the arguments.
			var price = _data.LastConversionPrice;
			
			_view.SetLoading(true);
			// If the money check or the conversion rejects, the later Then steps are skipped, and
			// Finally still clears the view's loading state and the splash.
			_walletService
				.CheckEnoughMoney(price, "conversion/execute", "workshop/conversion",
					FailStrategy.TryExchangeOrOpenBank)
				.Then(() => {
					_screenManager.ChangeLoadingSplashVisibility(true);
				})
				.Then(() => _workshopService.RunConversion(shardId, targetShardId, targetAmount))
				.Then(() => {
					_screenManager.ChangeLoadingSplashVisibility(false);
				})
				.Then(() => {
					_view.UpdateComponents();
				})
				.Finally(() => {
					_view.SetLoading(false);
					_screenManager.ChangeLoadingSplashVisibility(false);
				});
		}
		
		private void SpeedUpHandler(int slotNum) {
			// The slot number reaches the speed-up popup through the container under the
			// SpeedUpSlot id.
			_container.RebindId<int>(WorkshopDataId.SpeedUpSlot).FromInstance(slotNum);
			ConversionSpeedUpPopup.Create();
		}
		
		private void CollectHandler(int[] slots) {
			// Rewards are built from the slot data before the collect request runs.
			var reward = Rewards(slots);
			
			_view.SetLoading(true);
			// The chain is cancelled together with the view. After collection the screen exits if
			// conversion has been disabled.
			_workshopService.CollectConversion(slots)
				.Then(() => {
					_view.UpdateComponents();
				}).Then(() => {
					_showReward.Dispatch(reward);
				}).Then(() => {
					CheckAvailability();
				}).Finally(() => {
					_view.SetLoading(false);
				}).CancelWith(_view);
		}

		private void CheckAvailability() {
			if (!_workshopService.IsConversionEnabled) {
				ExitHandler();
			}
		}

		private List<ContentItemInfo> Rewards(int[] slotIds) {
			var rewards = new List<ContentItemInfo>();
			for (int i = 0; i < slotIds.Length; i++) {
				var slotId = slotIds[i];
				var reward = Reward(slotId);
				if (reward != null) {
					rewards.Add(reward);
				}
			}

			return rewards;
		}

		private ContentItemInfo Reward(int slotId) {
			var data = _data.Slot(slotId);
			// An unknown slot id gives null, and Rewards leaves it out.
			if (data == null) {
				return null;
			}
			
			var reward = new ContentItemInfo() {
				Id = data.ShardId,
				Value = data.Amount,
				Type = "SHARD"
			};
			
			return reward;
		}
	}
}
