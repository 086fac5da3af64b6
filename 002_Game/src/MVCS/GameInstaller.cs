using System;
using BattleMechs.Client;
using Game.Core;
using GameUI;
using MVCS.Controller;
using MVCS.Controller.Workshop;
using MVCS.Model;
using MVCS.Services;
using MVCS.Services.Player;
using MVCS.Services.Premium;
using MVCS.Services.ScratchCards;
using MVCS.View.Buffs;
using MVCS.View.Gacha.List;
using MVCS.View.MechEquip;
using MVCS.View.Quests;
using MVCS.View.ScratchCards.ScratchCardsPopup;
using RestClient;
using Solvovel.App.MVCS.Installer;
using UI_2._0.Specials.Clan;
using View.Eula;

namespace MVCS
{
	/// <summary>
	/// The menu scene's installer: binds the menu's services, its signals with their commands and
	/// its views with their mediators, then hands its container to MenuContext (which drops it when
	/// it ends). The scene's MenuContext must have begun first: the wallet service is its Wallet.
	/// </summary>
	public class GameInstaller : MvcsInstaller
	{
		protected override void Install()
		{
			BindModel();
			BindController();
			BindView();
			MenuContext.ZenjectContainer = Container;
		}

		private void BindModel()
		{
			var wallet = MenuContext.Wallet;
			if (wallet == null)
				throw new InvalidOperationException("The menu's installer needs MenuContext begun: its Wallet is the IWalletService.");
			Container.Bind<IWalletService>().FromInstance(wallet);
			Container.Bind<IScreenManager>().To<ScreenManager>().AsSingle();
			Container.Bind<IScratchCardsService>().To<ScratchCardsService>().AsSingle();
			Container.Bind<ClanService>().AsSingle();

			// The services that IInitializable starts once the scene has been injected.
			Container.Bind<PlayerService.Inited>().AsSingle();
			Container.Bind<PlayerService.LevelUp>().AsSingle();
			Container.BindInterfacesAndSelfTo<PlayerService>().AsSingle();
			Container.Bind<IModuleResource>().To<ModuleResource>().AsSingle();
			Container.BindInterfacesAndSelfTo<ModulesService>().AsSingle();
			Container.Bind<IBuffShopResource>().To<BuffShopResource>().AsSingle();
			Container.BindInterfacesAndSelfTo<BuffShopService>().AsSingle();
			Container.BindInterfacesAndSelfTo<PlayerPremiumService>().AsSingle();
			Container.Bind<WorkshopModel.Changed>().AsSingle();
			Container.Bind<WorkshopModel.LevelUp>().AsSingle();
			Container.BindInterfacesAndSelfTo<WorkshopModel>().AsSingle();
			Container.Bind<WorkshopResource>().AsSingle();
			Container.Bind<WorkshopBadgeUpdate>().AsSingle();
			Container.BindInterfacesAndSelfTo<WorkshopService>().AsSingle();

			// Squads: the player's squad for the menu, and its offer to refresh the squad when the
			// hangar connection drops.
			Container.Bind<MVCS.Services.Player.ISquadService>().To<MVCS.Services.Player.SquadService>().AsSingle();
			Container.BindInterfacesAndSelfTo<SquadReconnectService>().AsSingle();

			// The buff shop opens on the battle buffs, all of them.
			Container.Bind<BuffShopMode>().WithId(GameConstants.BuffShopModeId).FromInstance(BuffShopMode.Battle);
			Container.Bind<BuffShopFilter>().WithId(GameConstants.BuffShopFilterId).FromInstance(BuffShopFilter.All);

			// Festivals, quests, workshop: the quests screen's model, one for each screen.
			Container.Bind<QuestsViewModel>().AsTransient();
			// Hangar: upgrades (over MenuContext.UpgradeController).
			Container.Bind<IUpgradeService>().To<UpgradeService>().AsSingle();
			// Clan screen: the leagues for the clan list's league filter.
			Container.Bind<ILeagueService>().To<LeagueService>().AsSingle();
			// Workshop screen: the shard selection screen's mode (the workshop screen rebinds it before
			// opening it) and its strategy for each mode.
			Container.Bind<MVCS.View.Workshop.ShardSelectionMode>().FromInstance(MVCS.View.Workshop.ShardSelectionMode.Workshop);
			Container.Bind<MVCS.View.Workshop.ShardSelectionStrategies.AbstractWorkshopShardSelectionScreenMediatorStrategy>().WithId(MVCS.View.Workshop.ShardSelectionMode.Workshop).To<MVCS.View.Workshop.WorkshopShardSelectionScreenMediatorWorkshopStrategy>().AsTransient();
			Container.Bind<MVCS.View.Workshop.ShardSelectionStrategies.AbstractWorkshopShardSelectionScreenMediatorStrategy>().WithId(MVCS.View.Workshop.ShardSelectionMode.Conversion).To<MVCS.View.Workshop.WorkshopShardSelectionScreenMediatorConversionStrategy>().AsTransient();
			// Gacha and lottery: the happenings, loaded once the menu is installed, and the hangar's
			// buttons that show them.
			Container.BindInterfacesAndSelfTo<MVCS.Services.Happenings.HappeningService>().AsSingle();
			Container.BindInterfacesAndSelfTo<GameUI.Hangar.HangarButtonService>().AsSingle();
			// Nav: the mode queues that the hangar's battle transition goes by.
			Container.Bind<MVCS.Services.Modes.IModesQueueService>().To<MVCS.Services.Modes.ModesQueueService>().AsSingle();
		}

		private void BindController()
		{
			// Single instances shared by whoever dispatches and whoever listens.
			Container.Bind<ItemSlotChangedSuccessSignal>().AsSingle();
			Container.Bind<ChangeEquipmentSignal>().AsSingle();
			Container.Bind<ShowLotteryGachaSignal>().AsSingle();
			Container.Bind<UpdateLastViewedLotterySignal>().AsSingle();
			Container.Bind<ShowQuestsScreenSignal>().AsSingle();
			Container.Bind<ShowLotteryListSignal>().AsSingle();
			Container.Bind<ShowWorkshopReward>().AsSingle();
			Container.Bind<ShowBubbledWorkshopReward>().AsSingle();
			Container.Bind<GachaContainersUpdated>().AsSingle();
			Container.Bind<BuyCurrencySignal>().AsSingle();
			// Nav: the choose-mode popup's signal (the popup, ChooseModePopup, is not in the tree).
			Container.Bind<ShowChooseModePopupSignal>().AsSingle();

			_commandBinder.Bind<ShowFullInfoPopupSignal, ShowMechInfoCommand>();
			_commandBinder.Bind<ShowSalePopupSignal, ShowSaleCommand>();
			_commandBinder.Bind<ShowSaleConfirmationPopupSignal, ShowSaleConfirmationCommand>();
			_commandBinder.Bind<PruduceWorkshopSlot, WorkshopProductionCommand>();
			_commandBinder.Bind<SkipWorkshopSlot, WorkshopSkipCommand>();
			// Squads
			_commandBinder.Bind<ShowSquadErrorSignal, ShowSquadErrorCommand>();

			// Festivals, quests, workshop: the quests screen.
			_commandBinder.Bind<ShowQuestsScreenSignal, ShowQuestsScreenCommand>();
			// Workshop screen: its slots' collect.
			_commandBinder.Bind<CollectWorkshopSlot, WorkshopCollectCommand>();
			// Gacha and lottery: a lottery container's gacha screen.
			_commandBinder.Bind<ShowLotteryGachaSignal, ShowLotteryGachaCommand>();
			// Festivals, workshop: the conversion slot's skip.
			_commandBinder.Bind<SkipConversionSlot, ConversionSkipCommand>();
			// Festivals, quests, workshop: a quest reward's and a shard's info popup.
			_commandBinder.Bind<ShowContentItemInfoPopupSignal, ShowContentItemInfoCommand>();
			// Offers: an offer's buff shows its info popup.
			_commandBinder.Bind<ShowBuffInfoSignal, ShowBuffInfoCommand>();
			// Equip: the module slot's signal of the mech's equip screen.
			Container.Bind<ChangeModuleSignal>().AsSingle();
			// Equip2: a weapon slot's signal opens the weapon list on the slot it shares.
			Container.Bind<EquipmentSlotInfo>().WithId(ChangeEquipmentCommand.ChangingSlot).FromInstance(new EquipmentSlotInfo());
			_commandBinder.Bind<ChangeEquipmentSignal, ChangeEquipmentCommand>();
			// Equip2: the mech shop's tab and position, kept while its screen is left for another.
			Container.Bind<MVCS.Model.MechShopModel>().AsSingle();
		}

		private void BindView()
		{
			_mediatorBinder.Bind<BuffShopView, BuffShopMediator>();
			_mediatorBinder.Bind<BuffShopDetailsPopupView, BuffShopDetailsPopupMediator>();
			_mediatorBinder.Bind<BuffInfoPopupView, BuffInfoPopupMediator>();
			_mediatorBinder.Bind<BuffConflictPopupView, BuffConflictPopupMediator>();
			_mediatorBinder.Bind<FullInfoPopupView, FullInfoPopupMediator>();
			_mediatorBinder.Bind<LotteryListView, LotteryListMediator>();
			_mediatorBinder.Bind<ScratchCardsPopup, ScratchCardsPopupMediator>();
			_mediatorBinder.Bind<SelectCountryPopup, SelectCountryPopupMediator>();
			_mediatorBinder.Bind<EulaContentsPopup, EulaContentsPopupMediator>();
			_mediatorBinder.Bind<CreateClanPopup, CreateClanPopupMediator>();
			_mediatorBinder.Bind<SalePopupView, SalePopupMediator>();
			_mediatorBinder.Bind<SaleConfirmationPopupView, SaleConfirmationPopupMediator>();

			// Festivals, quests, workshop.
			_mediatorBinder.Bind<QuestsScreenView, QuestsScreenMediator>();
			// Hangar: the upgrade popup.
			_mediatorBinder.Bind<MVCS.View.Upgrade.UpgradePopup, MVCS.View.Upgrade.UpgradePopupMediator>();
			// Clan screen: the clan list's league filter.
			_mediatorBinder.Bind<SelectLeaguePopup, SelectLeaguePopupMediator>();
			// Workshop screen, its skip popup and the shard selection screen.
			_mediatorBinder.Bind<MVCS.View.Workshop.WorkshopScreenView, MVCS.View.Workshop.WorkshopScreenMediator>();
			_mediatorBinder.Bind<MVCS.View.Workshop.Popups.WorkshopSpeedUpPopup, MVCS.View.Workshop.Popups.WorkshopSpeedUpPopupMediator>();
			_mediatorBinder.Bind<MVCS.View.Workshop.WorkshopShardSelectionScreenView, MVCS.View.Workshop.WorkshopShardSelectionScreenMediator>();
			// Gacha and lottery: the fixed-list gacha and its hangar banner.
			_mediatorBinder.Bind<MVCS.View.Gacha.NewGacha.NewGachaView, MVCS.View.Gacha.NewGacha.NewGachaMediator>();
			_mediatorBinder.Bind<DefaultNamespace.EventGachaBanner, GameUI.Hangar.NewGachaButton.NewGachaButtonMediator>();
			// Festivals, workshop: the conversion screen and its skip popup.
			_mediatorBinder.Bind<MVCS.View.Workshop.ConversionScreenView, MVCS.View.Workshop.ConversionScreenMediator>();
			_mediatorBinder.Bind<MVCS.View.Workshop.Popups.ConversionSpeedUpPopup, MVCS.View.Workshop.Popups.ConversionSpeedUpPopupMediator>();
			_mediatorBinder.Bind<MVCS.View.Workshop.Popups.ParallelPurchase.WorkshopParallelPurchasePopup, MVCS.View.Workshop.Popups.ParallelPurchase.WorkshopParallelPurchasePopupMediator>();
			// Equip: the mech's equip screen (MechView).
			_mediatorBinder.Bind<MechEquipView, MechEquipMediator>();
			// Equip2: the weapon list of a mech's slot.
			_mediatorBinder.Bind<MVCS.View.EquipmentStrip.WeaponEquipmentView, MVCS.View.EquipmentStrip.WeaponEquipmentMediator>();
			// Equip2: the mech shop (ChangeMech).
			_mediatorBinder.Bind<MVCS.View.MechShop.MechShopView, MVCS.View.MechShop.MechShopMediator>();
		}
	}
}
