/*
 * Shows the upgrade dialog for an item and drives it through its states: Ready, InProgress,
 * LevelUp, MaxedOut, LevelRestricted and EnhanceRequired. Create loads the screen settings and
 * returns a Descriptor. The descriptor builds the popup at once if the current screen allows it,
 * and otherwise waits for ScreenChangedMessage until an allowed screen appears. Each change of
 * State reruns UpdateState, which stops running coroutines and sets the captions, buttons and
 * animator trigger. InProgress ticks down and then moves itself to LevelUp, and LevelUp moves
 * itself to Undefined. Both raise OnStateRequested so outside code can pick the next state. The
 * popup's Closed event reaches the descriptor, which unsubscribes and raises its own Closed.
 */
using System;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using GameUI;
using GameUI.UI;
using Game.Mechlings;
using Game.Model;
using UnityEngine.UI.Extensions;

using Solvovel.App.Utils;
using Solvovel.App.Utils.Extensions;
using Game.Mail;
using Game.Localization;
using Game.Core;
using strange.extensions.signal.impl;
using Game.Utils;

using Scripts.Utils;

namespace MVCS.View.Upgrade
{
	public class UpgradePopup : WindowLinkView
	{
		/// <summary>
		/// Lets callers close the dialog or learn that it closed, whether or not the popup was ever
		/// built.
		/// </summary>
		private class Descriptor : IUpgradePopupDescriptor, IMailSubscriber<ScreenChangedMessage> 
		{
			private readonly IUpgradableItem _item;
			private readonly string _source;
			private readonly bool _itemUpgraded;
			private readonly UpgradePopupSettings _settings;

			private UpgradePopup _popup;
		
			public Descriptor (IUpgradableItem item, string source, bool itemUpgraded, UpgradePopupSettings settings) 
			{
				_item = item;
				_source = source;
				_itemUpgraded = itemUpgraded;
				_settings = settings;
			
				// Any missing link in the menu chain leaves currentScreen null. The popup is then
				// deferred until a ScreenChangedMessage names an allowed screen.
				var isMenuContextPresented = MenuContext.CoreGameUI != null 
					&& MenuContext.CoreGameUI.IsPresent 
					&& MenuContext.CoreGameUI.UIRoot != null 
					&& MenuContext.CoreGameUI.UIRoot.ScreensManager != null;
			
				var currentScreen = isMenuContextPresented ? MenuContext.CoreGameUI.UIRoot.ScreensManager.currentScreen : null;
				if (!TryToCreatePopup (currentScreen))
					MailMessenger.Subscribe<ScreenChangedMessage>(this);
			}

            public event Action Closed;

			/// <summary>
			/// Unsubscribing here also covers a descriptor that is closed while still waiting for a
			/// screen.
			/// </summary>
			private void Destroy ()
			{
				MailMessenger.Unsubscribe<ScreenChangedMessage>(this);

			    Closed.SafeInvoke();
			}

			/// <summary>
			/// With a popup, closing goes through the popup's Closed event to OnPopupClosed and
			/// then Destroy. UpgradePopup.Close returns early while WaitingForServer is set, so
			/// nothing happens in that case.
			/// </summary>
			void IUpgradePopupDescriptor.Close ()
			{
				if (_popup != null) _popup.Close ();
				else Destroy ();
			}

			private void OnPopupClosed () 
			{
				_popup.Closed -= OnPopupClosed;
				_popup = null;
				Destroy ();
			}

			private bool TryToCreatePopup (UIScreen currentScreen) 
			{
				if (currentScreen == null || !_settings.IsScreenAllowed (currentScreen.ScreenType)) 
					return false;

				CreatePopup ();
				return true;
			}

			/// <summary>
			/// Writes _state directly instead of State, so UpdateState does not run before the
			/// popup is shown. OnShow applies the state later. An upgrade already sent to the
			/// server starts in InProgress with input locked.
			/// </summary>
			private void CreatePopup () 
			{
				_popup = UIUtils.InstantinateElement (PrefabPath).GetComponent <UpgradePopup> ();
				_popup.Item = _item;
				_popup.Source = _source;
				_popup._state = (_itemUpgraded) ? UpgradePopupState.InProgress : UpgradePopupState.Ready;
				_popup.WaitingForServer = _itemUpgraded;
				_popup.Closed += OnPopupClosed;
			}

			/// <summary>
			/// Keeps listening after screens that are not allowed, and unsubscribes only once the
			/// popup is built.
			/// </summary>
			public void MailReceived (ScreenChangedMessage message) 
			{
				if (TryToCreatePopup (message.NewScreen))
					MailMessenger.Unsubscribe<ScreenChangedMessage>(this);
			}
		}

		private const string SettingsPath = "UI/Popups/Upgrade/UpgradePopupSettings";
		private const string PrefabPath = "UI/Popups/Upgrade/UpgradePopup";

		private const string TraitDataGroupLinkName = "#traitsList";
		private const string UpgradeRushWidgetNodeName = "#upgradeRushLabel";

		private const string TutorialTargetIdUpgradeWeapon = "CONFIRM_UPGRADE_WEAPON";
		private const string TutorialTargetIdUpgradeRobot = "CONFIRM_UPGRADE_ROBOT";

		private const string ReadyCaptionTag = "hangar/upgrade_dialog_header";
		private const string InProgressCaptionTag = "hangar/upgrade_in_progress_header";
		private const string MaxedOutCaptionTag = "hangar/upgrade_max_header";
		private const string LevelUpCaptionTag = "hangar/upgrade_in_progress_header";
		private const string SkipButtonTag = "hangar/button_skip";
		private const string UpgradeButtonTag = "hangar/button_upgrade";

		/// <summary>
		/// Animator parameter hashes, computed once and shared by every popup.
		/// </summary>
		private static readonly int LevelUpTrigger = Animator.StringToHash ("LevelUp");
        private static readonly int LevelUpAnimateTrigger = Animator.StringToHash("LevelUpAnimate");
        private static readonly int InProgressTrigger = Animator.StringToHash ("InProgress");
		private static readonly int MaxedOutTrigger = Animator.StringToHash ("MaxedOut");
		private static readonly int LevelRestrictedTrigger = Animator.StringToHash ("LevelRestricted");
		private static readonly int EnhanceRequiredTrigger = Animator.StringToHash("EnhanceRequired");

        /// <summary>
        /// OnShown fires before the first UpdateState in OnShow. OnStateRequested fires after it,
        /// and again whenever InProgress or LevelUp finishes.
        /// </summary>
        public Signal OnShown = new Signal();
        public Signal OnStateRequested = new Signal();

        [SerializeField]
		private Button _closeButton;
		[SerializeField]
		private Animator _animator;
		[SerializeField]
		private EquipmentRenderer _icon;
		[SerializeField]
		private TraitsSettings _traitsSettings;
		
		[Header ("Buttons")]
		[SerializeField]
		private CanvasGroup _buttons;
		[SerializeField]
		private ShopActionButtonController _buyButton;
		[SerializeField]
		private VideoAdButton _skipButton;
		[SerializeField]
		private FormattedText _requiredLevelLabel;
		[SerializeField]
		private GameObject _waitingForServerIndicator;

		[Header ("Labels")]
		[SerializeField]
		private Text _captionText;
		[SerializeField]
		private ItemNameAndLevelBlock _captionIcon;
		[SerializeField]
		private FormattedText _levelUpText;

		[Header ("Timers")]
		[SerializeField]
		private FormattedText _upgradeTimeLabel;
        [SerializeField]
        private GameObject _crossUpgradeTimeWithoutPremium;
        [SerializeField]
        private FormattedText _upgradePremiumTime;
        [SerializeField]
		private Text _remainingTimerLabel;

		[Header ("Durations")]
		[SerializeField]
		private float _upgradedAnimDuration = 1f;
		
		private UpgradePopupState _state;
		private bool _waitingForServer;

        public event Action Closed;

        public IUpgradableItem Item { get; set; }
		public string Source { get; set; }

		public TraitDataGroup TraitDataGroup 
		{
			get { return _.RequireLinks<TraitDataGroup> (TraitDataGroupLinkName); }
		}
		
		/// <summary>
		/// Looked up on each access, under the traits list link name followed by the rush label
		/// node name.
		/// </summary>
		private UpgradeRushWidget UpgradeRushWidget 
		{ 
			get { return _.GetComponent<UpgradeRushWidget>(TraitDataGroupLinkName + UpgradeRushWidgetNodeName); }
		}

		public UnityEvent OnClose { get { return _closeButton.onClick; } }
		public UnityEvent OnBuy { get { return _buyButton.BaseButton.onClick; } }
		public UnityEvent OnSkip { get { return _skipButton.BaseButton.onClick; } }

		/// <summary>
		/// Assigning the current value again does nothing, so a state can only be replayed by first
		/// assigning a different one.
		/// </summary>
		public UpgradePopupState State
		{
			get { return _state; }
			set 
			{
				if (_state != value) 
				{
					_state = value;
					UpdateState ();
				}
			}
		}

		public TraitsSettings TraitsSettings { get { return _traitsSettings; } }

		/// <summary>
		/// While true, the server indicator shows and the buy button's state group hides. The
		/// button group and close button stop taking input, and Close is ignored.
		/// </summary>
		public bool WaitingForServer 
		{
			get { return _waitingForServer; }
			set 
			{
				_waitingForServer = value;
				_waitingForServerIndicator.SetActive (value);
				_buyButton.ComplexStateGroup.SetActive (!value);
				_buttons.interactable = !value;
				_closeButton.interactable = !value;
			}
		}

		/// <summary>
		/// Returns null when the settings asset cannot be loaded from Resources, so callers must
		/// handle a null result.
		/// </summary>
		public static IUpgradePopupDescriptor Create (IUpgradableItem item, string source, bool itemUpgraded) 
		{
			var settings = Resources.Load<UpgradePopupSettings> (SettingsPath);
			return (settings == null) ? null : new Descriptor (item, source, itemUpgraded, settings);
		}

		/// <summary>
		/// Applies the state set by CreatePopup, then sets up the rush widget for the item.
		/// </summary>
		public override void OnShow ()
		{
			base.OnShow ();
            OnShown.Dispatch();
            UpdateState ();
            OnStateRequested.Dispatch();

            UpgradeRushWidget.Setup (Item);
		}

		/// <summary>
		/// Closed is raised only after a close that actually goes ahead.
		/// </summary>
		public override void Close ()
		{
			if (_waitingForServer) return;
			base.Close ();
            Closed.SafeInvoke();
		}

		public void RefreshSkipButton () 
		{
			_skipButton.Refresh ();
		}

		public void PlaySound (UISounds sound) 
		{
			UISoundsController.instance.May (s => s.PlaySound (sound));
		}
		
		/// <summary>
		/// Stopping coroutines first keeps an old countdown from writing labels or changing State
		/// after a new state is set. Undefined returns before RedrawIcon and changes nothing on
		/// screen.
		/// </summary>
		private void UpdateState ()
		{
			StopAllCoroutines ();

			switch (_state) 
			{
				case UpgradePopupState.Undefined:
					return;
				case UpgradePopupState.Ready:
					SetReady ();
					break;
				case UpgradePopupState.InProgress:
					StartCoroutine (SetInProgress ());
					break;
				case UpgradePopupState.LevelUp:
					StartCoroutine (SetLevelUp ());
					break;
				case UpgradePopupState.MaxedOut:
					SetMaxedOut ();
					break;
				case UpgradePopupState.LevelRestricted:
					SetLevelRestricted ();
					break;
				case UpgradePopupState.EnhanceRequired:
                    SetEnhanceRequired();
					break;
			}

			RedrawIcon ();
		}

		/// <summary>
		/// Only the delegate matching the item's runtime type runs. A module shows a texture for
		/// its type id and hides the icon when no texture is found.
		/// </summary>
		private void RedrawIcon () 
		{
			(Item as ModuleFullInfo).May (
				x =>
				{
					var module = EquipmentUIUtils.GetIconForModuleId (Item.TypeId);
					_icon.GetComponent<RawImage> ().texture = module;
					_icon.TrySetActive (module != null);
				});

			(Item as MechFullInfo).May (_icon.RenderMech);
			(Item as EquipmentFullInfo).May (x => _icon.RenderEquipment (x.TypeId));
		}

		/// <summary>
		/// Caption shows the current item name and the next level's display level. Cost is in soft
		/// currency.
		/// </summary>
		private void SetReady ()
		{
			WaitingForServer = false;

			_skipButton.SetActive (false);

			var next = Item.CloneNextLevel ();
			var itemName = PromotionUtils.GetRankNameColorizedString(Item.Rank, Item.Name);
			
			_captionText.text = Localization.GetFormattedText (ReadyCaptionTag, itemName, next.DisplayLevel);
			_captionIcon.Set (Item);

			var upgradeTimeLabel = Localization.GetText("hangar/upgrade_time", false);
            _upgradeTimeLabel.Apply(upgradeTimeLabel, UIUtils.GetStringForSeconds(Item.UpgradeTime));
		    bool isRushEnabled = MenuContext.UpgradeService.UpgradeRushEnabled;

		    // With rush enabled, the premium label shows UpgradeTime and the main label is
		    // rewritten with UpgradeTimeWithoutRush next to the cross graphic. Otherwise the main
		    // label keeps UpgradeTime.
		    if (isRushEnabled)
		    {
		        _crossUpgradeTimeWithoutPremium.SetActive(true);
		        _upgradePremiumTime.gameObject.SetActive(true);
                _upgradePremiumTime.Apply(upgradeTimeLabel, UIUtils.GetStringForSeconds(Item.UpgradeTime));
		        _upgradeTimeLabel.Apply(upgradeTimeLabel, UIUtils.GetStringForSeconds(Item.UpgradeTimeWithoutRush));
		    }
            
			_buyButton.SetToPriceState (Localization.GetText (UpgradeButtonTag), Item.UpgradeSCCost, Price.CurrencyType.SOFT);
            ChangeIconById.Change( "price", _buyButton.gameObject );

            SyncTutorialTarget ();
		}
		private void SetMaxedOut ()
		{
			_animator.SetTrigger (MaxedOutTrigger);
			WaitingForServer = false;

			_skipButton.SetActive (false);

			var itemName = PromotionUtils.GetRankNameColorizedString (Item.Rank, Item.Name);
			_captionText.text = Localization.GetFormattedText (MaxedOutCaptionTag, itemName);
			_captionIcon.Set (Item);

			_buyButton.SetToSimpleState (Localization.GetText ("OK"));
            ChangeIconById.Change( "noPrice", _buyButton.gameObject );

            SyncTutorialTarget ();
		}
		/// <summary>
		/// Shows the player level needed by the next item level.
		/// </summary>
		private void SetLevelRestricted ()
		{
			_animator.SetTrigger (LevelRestrictedTrigger);
			WaitingForServer = false;

			_requiredLevelLabel.Apply (Item.CloneNextLevel ().MinPlayerLevel);

			_skipButton.SetActive (false);

            SyncTutorialTarget ();
		}
		/// <summary>
		/// Uses the maxed-out caption and the rank-up button text, and does not call
		/// SyncTutorialTarget.
		/// </summary>
		private void SetEnhanceRequired () 
		{
			_animator.SetTrigger (EnhanceRequiredTrigger);
			WaitingForServer = false;

			_skipButton.SetActive (false);

			var itemName = PromotionUtils.GetRankNameColorizedString (Item.Rank, Item.Name);
			_captionText.text = Localization.GetFormattedText (MaxedOutCaptionTag, itemName);
			_captionIcon.Set (Item);

			_buyButton.SetToSimpleState (Localization.GetText ("feature/promote/rankup"));
            ChangeIconById.Change( "price", _buyButton.gameObject );
		}

		private System.Collections.IEnumerator SetInProgress ()
		{
			_animator.SetTrigger (InProgressTrigger);
			WaitingForServer = false;

			// The skip button stays hidden when a tutorial arrow should point at the buy button.
			var target = _buyButton.GetComponent <TutorialTarget> (); 

			if (target == null || !target.NeedAndAllowShowArrow ()) 
			{
				_skipButton.SetActive (true);
				_skipButton.Refresh ();
			}

			var next = Item.CloneNextLevel ();
			var itemName = PromotionUtils.GetRankNameColorizedString(Item.Rank, Item.Name);
			
			_captionText.text = Localization.GetFormattedText (InProgressCaptionTag, itemName, next.DisplayLevel);
			_captionIcon.Set (Item);

            ChangeIconById.Change("price", _buyButton.gameObject);
            // Polls the remaining time at most once a second. With 2.5 s left it waits 1, 1 and
            // then 0.5 seconds before leaving the loop.
            while (true) 
			{
				var remainTime = Item.UpgradeRestTimeSec;

				if (remainTime <= 0) break;

				if (!WaitingForServer) 
				{
					var skipCost = Item.GetUpgradeSkipHCCost ();

					// When skipping costs nothing, the popup locks input and waits for the server
					// instead of offering a paid skip. The buy button is not refreshed again while
					// locked.
					if (skipCost > 0)
						_buyButton.SetToPriceState (Localization.GetText (SkipButtonTag), Item.GetUpgradeSkipHCCost (), Price.CurrencyType.HARD);
					else
						WaitingForServer = true;
				}

				_remainingTimerLabel.text = UIUtils.GetFullStringForSeconds (remainTime);
				yield return new WaitForSeconds (Mathf.Min (remainTime, 1));
			}

			// The State setter calls UpdateState, which starts the LevelUp coroutine.
			State = UpgradePopupState.LevelUp;
			OnStateRequested.Dispatch();
		}
		private System.Collections.IEnumerator SetLevelUp ()
		{
			_animator.SetTrigger (LevelUpTrigger);
            _animator.SetTrigger (LevelUpAnimateTrigger);
			// Input stays locked through the animation and afterwards, because the Undefined state
			// set at the end does not touch WaitingForServer.
			WaitingForServer = true;

			_skipButton.SetActive (false);

			var item = Item;
			var next = Item.CloneNextLevel ();
			var itemName = PromotionUtils.GetRankNameColorizedString(item.Rank, item.Name);

			_levelUpText.Apply (next.DisplayLevel);

			_captionText.text = Localization.GetFormattedText (LevelUpCaptionTag, itemName, next.DisplayLevel);
			_captionIcon.Set (item);

			// Scales the full upgrade time down to zero over _upgradedAnimDuration. With 600 s and
			// a 1 s duration, the label reads 300 s halfway through.
			var remainTime = item.UpgradeTime;
			var t = _upgradedAnimDuration;

			do 
			{
				_remainingTimerLabel.text = UIUtils.GetFullStringForSeconds (remainTime * (t / _upgradedAnimDuration));
				t -= Time.deltaTime;
				yield return null;
			} while (t > 0);

			_remainingTimerLabel.text = UIUtils.GetFullStringForSeconds (0);

			// Replaces Item with its next-level clone before asking for the next state.
			Item = next;
			State = UpgradePopupState.Undefined;
			OnStateRequested.Dispatch();
		}

		/// <summary>
		/// Gives the buy button the weapon or robot tutorial id based on the item type. Other item
		/// types keep the existing id.
		/// </summary>
		private void SyncTutorialTarget () 
		{
			var target = _buyButton.GetComponent <TutorialTarget> ();

			if (target == null)
				return;

			if (Item is EquipmentFullInfo)
				target.Id = TutorialTargetIdUpgradeWeapon;
			else if (Item is MechFullInfo)
				target.Id = TutorialTargetIdUpgradeRobot;

			target.SyncState ();
		}
	}
}
