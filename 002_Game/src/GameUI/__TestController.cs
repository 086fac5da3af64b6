/*
 * Runs several menu-side services. Clan gift mail becomes popups that mark their message read when
 * closed. Module charge prices are fetched once by REST into a cache, and conversions and requests
 * are wrapped in promises. A UI facade finds the UI root by name, loads prefab parts from
 * Resources and drives a loading splash; the root component caches its child managers and resets
 * the facade's cached root when destroyed. A coroutine runner runs enumerators on an instantiated
 * host, tracks live ones by handle and posts a mail notification whenever that set changes, so
 * Begin must run before any Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using RSG;
using Game.Core;
using Game.Mail;
using MVCS.Services.Player;

namespace GameUI {
	/// <summary>
	/// Between Begin and End it receives clan gift mail and shows one popup per message until that
	/// popup calls back.
	/// </summary>
	public 
	class ClanGiftsController : Service, IMailSubscriber<ClanGiftMailMessage> {
		private const 
		string _tagGiftGold = "clan/gift_receive_message_gold";
		private const 
		string _tagGiftPrem = "clan/gift_receive_message_premium";
		/// <summary>
		/// Holds each message whose popup is open; a message leaves only through its popup
		/// callback, or all at once in End.
		/// </summary>
		private 
		List<ClanGiftMailMessage> _currentMessages = new List<ClanGiftMailMessage>();
		public override 
		void Begin() {
			SubscribeToEvents();
		}
		public override 
		void End() {
			UnsibscribeFromEvents();
			// A popup still open after this later calls Remove for a message no longer listed,
			// which does nothing.
			this._currentMessages.Clear();
		}
		
		public 
		void MailReceived(ClanGiftMailMessage message) {
			// A message already listed (compared with ==) is ignored, so a repeat delivery while
			// its popup is open shows no second popup.
			if(_currentMessages.Find(m=> m==message)!=null)
				return;
			_currentMessages.Add(message);
			// A non-empty FestivalType hands the whole message to the festival popup; otherwise a
			// localized line is built here.
			if(!string.IsNullOrEmpty(message.FestivalType))
			{
				// Closing marks the message read and unlists it; after that the same message,
				// delivered again, would be shown again.
				FestivalMoneyGiftPopup.Create(message,()=>{MailMessenger.MarkMessageAsRead(message); _currentMessages.Remove(message);});
			}
			else
			{
				// Only the exact value "PREM" selects the premium text; any other type, null
				// included, gets the gold text.
				var tag = message.Type=="PREM" ? _tagGiftPrem : _tagGiftGold;
				// Sender name and count fill the localized text's placeholders in that order.
				ClanGiftPopup.Create(Game.Localization.Localization.GetFormattedText(tag, false, message.SenderName, message.Count),()=>{MailMessenger.MarkMessageAsRead(message); _currentMessages.Remove(message);});
			}
		}
		private 
		void SubscribeToEvents() {
			MailMessenger.Subscribe(this);
		}
		private 
		void UnsibscribeFromEvents() {
			MailMessenger.Unsubscribe(this);
		}
	}
}
namespace Game.Core {
	public 
	class ConversionService : IConversionService {
		[Inject]
		private 
		IWalletService _wallet;
		/// <summary>
		/// Maps a charge amount to its hard-currency price; null until the first request succeeds,
		/// and only replaced whole by a later reply.
		/// </summary>
		private 
		Dictionary<int, int> _moduleChargePrices;
		public 
		CurrencyCount GetPrice(int count) {
			// No table yet gives UNDEFINED 0. With a table, a missing count still yields HARD 0
			// because TryGetValue leaves the default: with {100:5}, GetPrice(100) is HARD 5 and
			// GetPrice(50) is HARD 0.
			if(_moduleChargePrices.IsNullOrEmpty())
			{
				return new CurrencyCount(Price.CurrencyType.UNDEFINED, 0);
			}
			var price = 0;
			_moduleChargePrices.TryGetValue(count, out price);
			return new CurrencyCount(Price.CurrencyType.HARD,price);
		}
		public 
		IPromise RefreshModuleChargePrices() {
			// Once a non-empty table is stored no further request is made; an empty reply leaves
			// the next call requesting again.
			var val=!_moduleChargePrices.IsNullOrEmpty();
			if(val)
				return Promise.Resolved();
			return RequestModuleChargePrices();
		}
		private 
		IPromise RequestModuleChargePrices() {
			var promise = new Promise();
			// Asks prices for exactly the amounts of the products of type "MODULE_CHARGE".
			var chargeMoneyProducts = MoneyController.ProductsByType("MODULE_CHARGE");
			var counts = new List<int>();
			chargeMoneyProducts.ForEach(x=> counts.Add(x.Amount));
			BattleMechs.Client.RestApiClient.PlayerResource.PricesModuleCharge(counts, (dict)=>
															   {
																   _moduleChargePrices = dict;
																   // The rejection is a bare Exception; status, code
																   // and message are not passed on.
																   promise.Resolve(); }, (status, code, message) => promise.Reject(new Exception()));
			return promise;
		}
		public 
		IPromise ConvertModuleCharge(long amount, string reason, string source) {
			var promise = new Promise();
			// The wallet is updated from the reply before the promise resolves, so continuations
			// already see the new balances.
			BattleMechs.Client.RestApiClient.PlayerResource.ConvertModuleCharge(amount, reason, source , 
																				(vpr) =>
																				{ _wallet.Apply(vpr); promise.Resolve();}, (status, code, message) => promise.Reject(new Exception()));
			return promise;
		}
	}
}
namespace GameUI {
	public 
	class CoreGameUI : Service {
		public 
		MechFullInfo GarageSelectedMech {
			get;
			set;
		}
		public 
		MechFullInfo MechListSelectedMech {
			get;
			set;
		}
		public 
		int ChangingGarageSlot {
			get;
			set;
		}
		private 
		CoreGameUIRoot _uiRoot;
		private 
		LoadingPopup _loadingSplash;
		private 
		MechFullInfo _selectedMech;
		private 
		bool _isLoadingScreen;
		/// <summary>
		/// The splash is created once and moved last among its siblings so it draws above them; it
		/// is shown only while a screen is current.
		/// </summary>
		public 
		void ShowLoadingSplash(bool showImmediately = true) {
			if(_loadingSplash==null)
			{
				_loadingSplash = LoadingPopup.Create();
				_loadingSplash.transform.SetAsLastSibling();
			}
			if(UIRoot==null||UIRoot.ScreensManager==null)
				return;
			if(UIRoot.ScreensManager.currentScreen!=null)
				_loadingSplash.Show(showImmediately);
		}
		public 
		void HideLoadingSplash() {
			if(_loadingSplash!=null)
				_loadingSplash.Hide();
		}
		/// <summary>
		/// The menu's loading splash (the cheats' long jobs); the text names the job in the log.
		/// </summary>
		public static 
		void ShowLoadingPopup(string text) {
			Debug.Log("Loading: "+text);
			if(MenuContext.CoreGameUI!=null)
				MenuContext.CoreGameUI.ShowLoadingSplash();
		}
		public static 
		void HideLoadingPopup() {
			if(MenuContext.CoreGameUI!=null)
				MenuContext.CoreGameUI.HideLoadingSplash();
		}
		/// <summary>
		/// Closes every open popup, as its hide button would.
		/// </summary>
		public static 
		void CloseAll() {
			// FindObjectsOfType returns only active objects, so windows on inactive objects are
			// left alone.
			foreach(var window in UnityEngine.Object.FindObjectsOfType<Window>())
				window.OnHideButtonClick();
		}
		public static 
		void ShowRateMePopup() {
			RateMePopup.Create();
		}
		public 
		UniversalPopup ShowQuitApplicationPopup(Action onOk, Action onCancel) {
			// OK plays the click sound, while Cancel uses the cancel sound and the Good decision
			// color.
			var dialogParam = new UniversalPopupParameters(){ MainText = Game.Localization.Localization.GetText("Leave Application Dialog Message", false), 
																HideButton = true, 
																DialogType = UniversalPopupParameters.PopupType.DialogWithoutResources, 
																Buttons = new ButtonForPopupParameters[]{ new ButtonForPopupParameters(){ Text = Game.Localization.Localization.GetText("OK", true), 
																																				OnClick = onOk,
																																				Sound = UISounds.Click,
																																			  },
																										  new ButtonForPopupParameters(){ Text = Game.Localization.Localization.GetText("CANCEL", true), 
																																				  Decision = ButtonDecisionColor.Good,
																																				  OnClick = onCancel,
																																				  Sound = UISounds.Cancel,
																																				}
																										  }
																};
			return UniversalPopup.Create(dialogParam);
		}
		public 
		T GetUIScreenPart<T>(string partName, Action<T> onInit) where T : BaseUIScreenPart {
			// The instance starts null, so each call loads a fresh part under the screens manager;
			// UIRoot and its ScreensManager must exist, and a failed load returns null.
			BaseUIScreenPart screenRef = null;
			T value = screenRef as T;
			LoadUIScreenPart(ref value,"UI/ScreenParts/"+ partName, onInit, UIRoot.ScreensManager.transform);
			return value;
		}
		/// <summary>
		/// The menu's CoreGameUI loads the part (see GetUIScreenPart(partName, onInit)); null without a menu.
		/// </summary>
		public static 
		T GetUIScreenPart<T>(string partName) where T : BaseUIScreenPart {
			var ui = MenuContext.CoreGameUI;
			return ui!=null?ui.GetUIScreenPart<T>(partName,null):null;
		}
		public 
		bool LoadUIPrefab<T>(ref T screenPartInstance, string uiPrefabPath, Action<T> onInit, Transform parent) where T : MonoBehaviour {
			// Unlike LoadUIScreenPart it ignores any existing instance, always reparents, and
			// leaves the new object active. False when the resource is missing or has no T
			// component.
			var uiPrefabResource=Resources.Load(uiPrefabPath) as GameObject;
			if(uiPrefabResource!=null)
			{
				var go = UnityEngine.Object.Instantiate(uiPrefabResource);
				var screenPart = go.GetComponent<T>();
				if(screenPart!=null)
				{
					screenPartInstance = screenPart;
					go.transform.SetParent(parent,false);
					if(onInit!=null)
					{
						onInit(screenPart);
					}
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Loads a popup part into the menu's UI root (hidden, as the other loads leave it).
		/// </summary>
		public static 
		bool LoadUIScreenPart<T>(ref T screenPartInstance, string uiPrefabPath) where T : BaseUIScreenPart {
			var ui = MenuContext.CoreGameUI;
			if(ui==null)
				return false;
			return ui.LoadUIScreenPart(ref screenPartInstance,uiPrefabPath,null,ui.UIRoot!=null?ui.UIRoot.transform:null);
		}
		public 
		bool LoadUIScreenPart<T>(ref T screenPartInstance, string uiPrefabPath, Action<T> onInit) where T : BaseUIScreenPart {
			return LoadUIScreenPart(ref screenPartInstance,uiPrefabPath,onInit,null);
		}
		public 
		bool LoadUIScreenPart<T>(ref T screenPartInstance, string uiPrefabPath, Action<T> onInit, Transform parent) where T : BaseUIScreenPart {
			// A non-null instance short-circuits: nothing is loaded, and the instance itself is
			// returned as the bool.
			if(screenPartInstance!=null)
				return screenPartInstance;
			var uiPrefabResource=Resources.Load(uiPrefabPath) as GameObject;
			if(uiPrefabResource!=null)
			{
				var go = UnityEngine.Object.Instantiate(uiPrefabResource);
				var screenPart = go.GetComponent<T>();
				if(screenPart!=null)
				{
					screenPartInstance = screenPart;
					// With no parent the object stays at the scene root, as the three-argument
					// overload leaves it.
					if(parent!=null)
					{
						go.transform.SetParent(parent,false);
					}
					if(onInit!=null)
					{
						onInit(screenPart);
					}
					// Deactivated after onInit, so onInit runs on an active object and the caller
					// shows the part later.
					go.SetActive(false);
					return true;
				}
			}
			return false;
		}
		public 
		CoreGameUIRoot UIRoot {
			get {
				// Found by name and cached; Clear resets the cache. If the object lacks
				// CoreGameUIRoot the field stays null and every access searches again.
				var uiRootName = "UIRoot";
				if(_uiRoot!=null)
					return _uiRoot;
				var uiRootGO = GameObject.Find(uiRootName);
				if(uiRootGO!=null)
				{
					_uiRoot = uiRootGO.GetComponent<CoreGameUIRoot>();
				}
				return _uiRoot;
			}
		}
		public 
		bool IsPresent {
			get {
				// Reading this runs the UIRoot lookup; the setter discards its value.
				return UIRoot!=null;
			}
			private set {
			}
		}
		public 
		void Clear() {
			_uiRoot = null;
		}
		public override 
		void Begin() {
		}
		public override 
		void End() {
		}
	}
	[RequireComponent(typeof(ChangeScaleFactorByHeight))]
	public 
	class CoreGameUIRoot : MonoBehaviour {
		private 
		ScreensManager _screensManager;
		private 
		ScreenPartsContainer _panelsContainer;
		private 
		DialogManager _dialogManager;
		private 
		FadeInOutController _fadeInOutController;
		private 
		UpgradeNotificationController _upgradeNotificationController;
		private 
		CanvasScaler _canvasScaler;
		public 
		ScreensManager ScreensManager {
			get {
				// Each accessor searches children on first use and caches the result; inactive
				// children are skipped except for the fade controller.
				return _screensManager ?? (_screensManager = this.GetComponentInChildren<ScreensManager>());
			}
		}
		public 
		ScreenPartsContainer PanelsContainer {
			get {
				return _panelsContainer ?? (_panelsContainer = this.GetComponentInChildren<ScreenPartsContainer>());
			}
		}
		public 
		DialogManager DialogManager {
			get {
				return _dialogManager ?? (_dialogManager = this.GetComponentInChildren<DialogManager>());
			}
		}
		public 
		FadeInOutController FadeInOutController {
			get {
				// Found down too: the overlay's object is active only while in use.
				return _fadeInOutController ?? (_fadeInOutController = this.GetComponentInChildren<FadeInOutController>(true));
			}
		}
		public 
		UpgradeNotificationController UpgradeNotificationController {
			get {
				return _upgradeNotificationController ?? (_upgradeNotificationController = this.GetComponentInChildren<UpgradeNotificationController>());
			}
		}
		public 
		bool PixelPerfect {
			get {
				// Reads the Canvas on this object on every access, so one must be attached.
				return this.GetComponent<Canvas>().pixelPerfect;
			}
			set {
				this.GetComponent<Canvas>().pixelPerfect = value;
			}
		}
		public 
		float ScaleFactor {
			get {
				if(_canvasScaler==null)
				{
					_canvasScaler = this.GetComponent<CanvasScaler>();
				}
				return _canvasScaler.scaleFactor;
			}
		}
		void 
		OnDestroy() {
			// Drops the facade's cached root so the next UIRoot access finds the replacement by
			// name.
			if(MenuContext.CoreGameUI!=null)
			{
				MenuContext.CoreGameUI.Clear();
			}
		}
	}
	public 
	class CoroutineRunner : Service, ICoroutineRunner {
		public 
		List<IEnumerator> coroutines {
			get {
				// A copy, so callers cannot change the tracked set.
				return new List<IEnumerator>(_coroutines.Values);
			}
		}
		private const 
		string _coroutineApiProviderPrefabPath = "Core/CoroutineApiProvider";
		private 
		CoroutineApiProvider _coroutineApiProvider;
		/// <summary>
		/// Keyed by handle; holds only coroutines that yielded at least once and have not yet ended
		/// or been stopped.
		/// </summary>
		private 
		Dictionary<Coroutine, IEnumerator> _coroutines = new Dictionary<Coroutine, IEnumerator>();
		private 
		class CoroutineWrapperParam {
			
			public 
			bool started;
			
			public 
			Coroutine key;
		}
		public override 
		void Begin() {
			// Start called before this throws InvalidOperationException.
			_coroutineApiProvider = ((GameObject)GameObject.Instantiate(Resources.Load(_coroutineApiProviderPrefabPath))).GetComponent<CoroutineApiProvider>();
		}
		public override 
		void End() {
			// Stopping comes before Release because Stop needs the provider to halt each
			// coroutine.
			StopAll();
			_coroutineApiProvider.Release();
			_coroutineApiProvider = null;
		}
		public 
		Coroutine Start(IEnumerator coroutine) {
			if(_coroutineApiProvider!=null)
			{
				var param = new CoroutineWrapperParam();
				// StartCoroutine runs the wrapper up to its first yield before returning, so
				// started is already set if the enumerator yielded. One that ends or throws on its
				// first step is never tracked, yet its handle is still returned.
				// ExecuteAtNextFrame yields null first, so it is tracked now and untracked next
				// frame after its action runs.
				var key = _coroutineApiProvider.StartCoroutine(CoroutineWrapper(coroutine, param));
				if(param.started)
				{
					param.key = key;
					AddCoroutine(key, coroutine);
				}
				return key;
			}
			else
				throw new InvalidOperationException("CoroutineApiProvider not initialized");
		}
		public 
		void Stop(Coroutine key) {
			if(_coroutineApiProvider!=null)
			{
				_coroutineApiProvider.StopCoroutine(key);
				// Untracking and its notification happen only if the handle was tracked.
				RemoveCoroutine(key);
			}
		}
		public 
		Coroutine ExecuteAtNextFrame(Action action) {
			// A null action starts nothing and returns a null handle.
			return action!=null ? Start(ExecuteAtNextFrameCoroutine(action)) : null;
		}
		public 
		Coroutine ExecuteAtEndOfFrame(Action action) {
			return action!=null ? Start(ExecuteAtEndOfFrameCoroutine(action)) : null;
		}
		public 
		Coroutine ExecuteAtEndOfTime(Action action, float seconds) {
			return action!=null ? Start(ExecuteAtEndOfTimeCoroutine(action, seconds)) : null;
		}
		private 
		bool SafeMoveNext(IEnumerator coroutine) {
			try
			{
				// An exception in a step is logged and treated as the end, so the wrapper still
				// runs its untracking.
				return coroutine.MoveNext();
			}
			catch(Exception e)
			{
				Debug.LogException(e);
				return false;
			}
		}
		private 
		IEnumerator CoroutineWrapper(IEnumerator coroutine, CoroutineWrapperParam param) {
			if(SafeMoveNext(coroutine))
			{
				param.started = true;
				do
				{
					// The inner Current is passed through so Unity honours its waits, such as
					// WaitForSeconds.
					yield return coroutine.Current;
				}while(SafeMoveNext(coroutine));
			}
			if(param.started)
			{
				// The key is set by now, since finishing after a yield happens in a later frame,
				// after Start stored it.
				RemoveCoroutine(param.key);
			}
		}
		private 
		void AddCoroutine(Coroutine key, IEnumerator coroutine) {
			_coroutines.Add(key, coroutine);
			OnCollectionUpdated();
		}
		private 
		void RemoveCoroutine(Coroutine key) {
			IEnumerator coroutine;
			if(_coroutines.TryGetValue(key, out coroutine))
			{
				_coroutines.Remove(key);
				OnCollectionUpdated();
			}
		}
		private 
		void OnCollectionUpdated() {
			// Posted as an immediate notification on every add and every remove.
			MailMessenger.AddMessageToInbox(new CoroutineCollectionUpdated());
		}
		private 
		void StopAll() {
			// The keys are copied first because each Stop removes its entry from the dictionary.
			var keys = new List<Coroutine>(_coroutines.Keys);
			for(int i = 0; i < keys.Count; i++)
			{
				Stop(keys[i]);
			}
		}
		private 
		IEnumerator ExecuteAtNextFrameCoroutine(Action action) {
			yield return null;
			action();
		}
		private 
		IEnumerator ExecuteAtEndOfFrameCoroutine(Action action) {
			yield return new WaitForEndOfFrame();
			action();
		}
		private 
		IEnumerator ExecuteAtEndOfTimeCoroutine(Action action, float seconds) {
			yield return new WaitForSeconds(seconds);
			action();
		}
		public static 
		IEnumerator ExecuteAfterSecondsCoroutine(Action action, float delay) {
			yield return new WaitForSeconds(delay);
			action();
		}
		public 
		Coroutine ExecuteAfterSeconds(Action action, float delay) {
			var coroutine = ExecuteAfterSecondsCoroutine(action, delay);
			return Start(coroutine);
		}
	}
	public 
	class CoroutineCollectionUpdated : MailMessage {
		/// <summary>
		/// The id is generated from the type's full name.
		/// </summary>
		public 
		CoroutineCollectionUpdated() : base(MailMessage.StorageType.IMMEDIATE_NOTIFICATION, MailMessage.GenMessageId(typeof(CoroutineCollectionUpdated).ToString())) {
		}
	}
	/// <summary>
	/// Pairs a dialog with the render texture used as its background; both are set only by the
	/// constructor.
	/// </summary>
	public sealed
	class DialogInfo {
		public DialogInfo(DialogBehaviour dialogBehaviour, RenderTexture renderTexture)
		{
            BackgroundTexture = renderTexture;

            Dialog = dialogBehaviour;
        }

        public RenderTexture BackgroundTexture { get; private set; }

        public DialogBehaviour Dialog { get; private set; }
    }
}
