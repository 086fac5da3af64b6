/*
 * Wraps the server's "player" resource: account creation and login, player info, item sales, slot
 * purchases, currency conversion and prices, push registration and a few settings. Most methods
 * build a small request bean and call the base class's DoGet, DoPost or DoPostMsgPack with a path
 * under this resource. Many of them then unwrap the answer into a plainer value before calling
 * back. The clan invite, support and multi-store player calls go through
 * ApplicationContext.HangarClient with full "v1/..." paths instead. Every method returns the
 * Holder of its request, and results and failures reach only the callbacks.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client.Api;
using BattleMechs.Client.Api.V1.Players;
using BattleMechs.Client.Api.V1.Support;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Chest;
using BattleMechs.Client.Message.Config;
using BattleMechs.Client.Message.Player;
using Game.Core;
using Game.Network;

namespace BattleMechs.Client
{
	public class PlayerResource : AbstractResource
	{
		public PlayerResource() : base("player")
		{
		}

		public Holder CreateNew(string name, bool eulaChecked, Action<string> action, ErrorCallback onError)
		{
			const string method = "v1/create";
			CreatePlayerMessage msg = new CreatePlayerMessage {name = name, EulaChecked = eulaChecked};
			// A refusal body is parsed as EulaAcceptMessage rather than the default error type.
			return DoPost<BeanWithId, EulaAcceptMessage>(method, msg, (BeanWithId bean) =>
			{
				// PlayerId is set before the caller's callback runs, so code in action already
				// sees the new id.
				PlayerId = bean.id;
				action(bean.id);
			}, onError);
		}

		/// <summary>
		/// Signs the device in; the answer is the session. A refusal is read as LoginErrorMessage
		/// (EULA and support details).
		/// </summary>
		public Holder Login(LoginMessage message, Action<SessionMessage> action, ErrorCallback onError)
		{
			return DoPost<SessionMessage, LoginErrorMessage>("login", message, action, onError);
		}

		/// <summary>
		/// The garage: the player's state with the server's parameters and type lists.
		/// </summary>
		public Holder Garage(GarageRequestMessage message, Action<GarageMessage> action, ErrorCallback onError)
		{
			return DoPostMsgPack("garage", message, action, onError);
		}

		/// <summary>
		/// Sells the player's items of one kind by their ids ("player/sell/{type}"); the answer is
		/// the money the sale changed.
		/// </summary>
		public Holder Sell(UpgradeType type, List<string> itemIds, Action<WalletUpdateMessage> action, ErrorCallback onError)
		{
			// The enum's name becomes the last path part, and the list of ids is the request body.
			return DoPost("sell/" + type, itemIds, action, onError);
		}

		/// <summary>
		/// Uses the same request and answer types as Rename but posts to "checkname" instead of
		/// "renameuniq".
		/// </summary>
		public Holder CheckName(string name, Action<RenameResponse> action, ErrorCallback onError)
		{
			BeanWithName msg = new BeanWithName(name);
			return DoPost("checkname", msg, action, onError);
		}

		public Holder Rename(string name, Action<RenameResponse> action, ErrorCallback onError)
		{
			BeanWithName msg = new BeanWithName(name);
			return DoPost("renameuniq", msg, action, onError);
		}

		public Holder FullInfo(Action<FullPlayer> action, ErrorCallback onError)
		{
			// Passes a null parameter, so only "fullinfo" is requested; the overload below adds
			// the player id to the path instead.
			return DoGet<FullPlayer>("fullinfo", null, action, onError);
		}

		public Holder FullInfo(string playerId, Action<FullPlayer> action, ErrorCallback onError)
		{
			return DoGet("fullinfo/" + playerId, null, action, onError);
		}

		public Holder LightInfo(Action<FullPlayer> action, ErrorCallback onError)
		{
			// Answers with the same FullPlayer type as FullInfo, under the "lightinfo" path.
			return DoGet("lightinfo", null, action, onError);
		}

		public Holder LightInfo(string playerId, Action<FullPlayer> action, ErrorCallback onError)
		{
			return DoGet("lightinfo/" + playerId, null, action, onError);
		}
		
		public Holder AddSystemSlot(Action<int> action, ErrorCallback onError)
		{
			// Posts an empty object as the body and gives the caller only the slot count from
			// AddSlotResponse.
			return DoPost("addspecializationslot", new object(), (AddSlotResponse bean) =>
			{
				action(bean.currentCount);
			}, onError);
		}

		public Holder Push(Action action, ErrorCallback onError)
		{
			// Posts to "pushtest", which is a different path from the "testpush" used by
			// TestSendPush.
			return DoPost("pushtest", new object(), action, onError);
		}

		public Holder AttachPushId(string pushId, string locale, System.Action action, ErrorCallback onError)
		{
			// The store is sent as the name of the base class's Store value.
			var request = new AttachPushMessage { pushId = pushId, locale = locale, store = Store.ToString() };
			return DoPost("pushid", request, action, onError);
		}

		public Holder BuyHangarSlot(int number, Action<int> action, ErrorCallback onError)
		{
			// The slot number travels in a BeanWithInt, and only the resulting slot count reaches
			// the caller.
			return DoPost("buyhangarslot", new BeanWithInt(number), (AddSlotResponse bean) => 
			{
				action(bean.currentCount);
			}, onError);
		}

		public Holder BuyHangarSlotV2(int number, Action<PlayerWalletState> action, ErrorCallback onError)
		{
			// Sends the same body as BuyHangarSlot but to "buyhangarslot_v2", and the caller gets
			// the whole wallet state instead of a count.
			return DoPost("buyhangarslot_v2", new BeanWithInt(number), action, onError);
		}

		public Holder BuyHangarSet(int number, Action<PlayerWalletState> action, ErrorCallback onError)
		{
			return DoPost("buyhangarpreset", new BeanWithInt(number), action, onError);
		}
		
		public Holder Upgrades(Action<Collection<UpgradeResponse>> action, ErrorCallback onError)
		{
			return DoGet("upgrades", action, onError);
		}

		public Holder VerifyPurchase(string transactionReceipt, Action<VerifyPurchaseResponse> action, ErrorCallback onError)
		{
			// The receipt travels in the id field of a BeanWithId.
			var verify = new BeanWithId(transactionReceipt);
			return DoPost("verifypurchase", verify, action, onError);
		}

		public Holder VerifyPurchase(string transactionReceipt, string battleId, Action<VerifyPurchaseResponse> action, ErrorCallback onError)
		{
			// The overload with a battle id posts both values to "verifypremium" instead of
			// "verifypurchase".
			var verify = new VerifyPremium(transactionReceipt, battleId);
			return DoPost("verifypremium", verify, action, onError);
		}

		public Holder AcceptABTest(Action<VerifyPurchaseResponse> action, ErrorCallback onError)
		{
			return DoPost("acceptabtest", new object(), action, onError);
		}

		public Holder Convert(long soft, string reason, string source, Action<VerifyPurchaseResponse> action, ErrorCallback onError)
		{
			// The amount is part of the path, so a soft value of 500 posts to "convert/500".
			// Reason and source go in the body, and an empty source is replaced by the current
			// screen's type through GetValidSource.
			string method = "convert/" + soft;
			var convert = BeanWithId.getMessage(reason, GetValidSource(source));
			return DoPost(method, convert, action, onError);
		}

		public Holder ConvertInfluence(long influence, string reason, string source, Action<VerifyPurchaseResponse> action, ErrorCallback onError)
		{
			// Works like Convert but under "convert/influence/".
			string method = "convert/influence/" + influence;
			var convert = BeanWithId.getMessage(reason, GetValidSource(source));
			return DoPost(method, convert, action, onError);
		}

		public Holder ConvertModuleCharge(long moduleCharge, string reason, string source, Action<VerifyPurchaseResponse> action, ErrorCallback onError)
		{
			// Works like Convert but under "convert/module_charge/".
			string method = "convert/module_charge/" + moduleCharge;
			var convert = BeanWithId.getMessage(reason, GetValidSource(source));
			return DoPost(method, convert, action, onError);
		}
		
		public Holder Price(long soft, Action<int> action, ErrorCallback onError)
		{
			string method = "price";
			// The amount goes as the request parameter in text form. The IntBean answer is
			// unwrapped, so the caller gets a plain int.
			return DoGet(method, soft.ToString(), (IntBean a) =>
			{
				action(a.value);
			}, onError);
		}

		public Holder PriceInfluence(long influence, Action<int> action, ErrorCallback onError)
		{
			string method = "price/influence";
			return DoGet(method, influence.ToString(), (IntBean a) =>
			{
				action(a.value);
			}, onError);
		}

		public Holder PricesInfluence(List<int> influence, Action<Dictionary<int, int>> action, ErrorCallback onError)
		{
			string method = "prices/influence";
			var request = new IntList { ints = influence.ToArray() };
			// Builds the dictionary from the answer's key and value pairs. Dictionary.Add throws
			// if the answer repeats a key.
			return DoPost(method, request, (PricesResponseMessage a) =>
			{
				Dictionary<int, int> retVal = new Dictionary<int, int>();
				foreach (var price in a.prices)
				{
					retVal.Add(price.key, price.value);
				}
				action(retVal);
			}, onError);
		}

		public Holder PricesModuleCharge(List<int> moduleCharge, Action<Dictionary<int, int>> action, ErrorCallback onError)
		{
			string method = "prices/module_charge";
			var request = new IntList { ints = moduleCharge.ToArray() };
			// The answer is matched to the request by position: a request of [10, 20] with answer
			// ints [3, 5] gives {10: 3, 20: 5}. The moduleCharge list is read again when the
			// answer arrives, so it must not change in between. A repeated amount makes Add throw.
			return DoPost(method, request, (IntList response) => 
			{
				Dictionary<int, int> retVal = new Dictionary<int, int>();
				for (int i = 0; i < moduleCharge.Count; i++)
				{
					retVal.Add(moduleCharge[i], response.ints[i]);
				}
				action(retVal);
			}, onError);
		}

		public Holder toggleLockChangeTarget(bool value, Action<HUDMessage> onSuccess, ErrorCallback onError)
		{
			HUDMessage message = new HUDMessage();
			// Only one boolean HUD setting, "lockOnTarget", is sent.
			message.BooleanConfig = new Collection<HUDMessageParamBoolean>
			{
				new HUDMessageParamBoolean
				{
					Name = "lockOnTarget",
					Value = value
				}
			};
			return DoPost("hud/update", message, onSuccess, onError);
		}

		public Holder FinishTutorial(Action<FullPlayer> onOk, ErrorCallback onError)
		{
			// Sends an empty body, and the answer is the full player.
			return DoPost("finishtutorial", new object(), onOk, onError);
		}

		public Holder PlayerViewInfo(string playerId, Action<PlayerViewMessage> onOk, ErrorCallback onError)
		{
			return DoGet<PlayerViewMessage>("viewinfo/" + playerId, onOk, onError);
		}

		public Holder BankConvert(long soft, string reason, string source, Action<VerifyPurchaseResponse> action, ErrorCallback onError)
		{
			// Uses the same empty-source fallback as GetValidSource, written inline.
			source = string.IsNullOrEmpty(source) ? MenuContext.CoreGameUI.UIRoot.ScreensManager.currentScreen.ScreenType.ToString() : source;
			string method = "bank/convert/" + soft;
			var convert = BeanWithId.getMessage(reason, source);
			return DoPost(method, convert, action, onError);
		}

		public Holder BankPrice(long soft, Action<int> action, ErrorCallback onError)
		{
			string method = "bank/price";
			// Works like Price but under "bank/price".
			return DoGet(method, soft.ToString(), (IntBean a) =>
			{
				action(a.value);
			}, onError);
		}

		/// <summary>
		/// Receives a collection of invites to clans
		/// </summary>
		/// <param name="start"> Request window starting position here. </param>
		/// <param name="end"> (inclusive) Request window ending position</param>
		/// <param name="onSuccess"> A collection of invites to clans</param>
		/// <param name="onError"> Http error if something went wrong</param>
		public Holder GetInvitesToClan(int start, int end, Action<GetPlayerInvitesToClanResponse> onSuccess, ErrorCallback onError)
		{
			// Both bounds go straight into Window, and end is inclusive, so start 0 with end 9
			// asks for ten invites.
			var command = new GetPlayerInvitesToClanQuery {Window = new Window(start, end)};
			// This goes through HangarClient rather than this resource's own path, so the full
			// "v1/player/..." path is given here.
			return ApplicationContext.HangarClient.Request("v1/player/invites", command, onSuccess, onError);
		}

		/// <summary>
		/// Accept invite to clan
		/// </summary>
		/// <param name="clanId">Which clan player want to join</param>
		/// <param name="source">Information about origin of user actions</param>
		public global::Game.Core.Holder AcceptInviteToClan(long clanId, string source, Action<AcceptInviteToClanResponse> onSuccess, ErrorCallback onError)
		{
			var command = new AcceptInviteToClanCommand {ClanId = clanId, Source = source};
			return ApplicationContext.HangarClient.Request("v1/player/accept-invite", command, onSuccess, onError);
		}

		/// <summary>
		/// Reject invite to clan
		/// </summary>
		/// <param name="clanId">Which invite player want to reject</param>
		/// <param name="source">Information about origin of user actions</param>
		public Holder RejectInviteToClan(long clanId, string source, Action onSuccess, ErrorCallback onError)
		{
			// A rejection carries no result, so onSuccess takes no arguments.
			var command = new RejectInviteToClanCommand {ClanId = clanId, Source = source};
			return ApplicationContext.HangarClient.Request("v1/player/reject-invite", command, onSuccess, onError);
		}

		public Holder AddReferralLink(string link, Action onOk, ErrorCallback onError)
		{
			// The link travels in the id field of a BeanWithId.
			BeanWithId a = new BeanWithId {id = link};
			return DoPost("addreferralurl", a, onOk, onError);
		}
		
		public Holder RequestSupportMeta(Action<GetPlayerSupportInfoResponse> onSuccess, ErrorCallback onError)
		{
			var command = new GetPlayerSupportInfoCommand();
			// Unlike the other HangarClient calls in this class, this one passes an extra true
			// argument.
			return ApplicationContext.HangarClient.Request("v1/support/info", command, onSuccess, onError, true);
		}

		public Holder GetPlayerInfoMutiStore(string id, string store, Action<PlayerViewMessage> onComplete,
			ErrorCallback onFail)
		{
			// The request holds exactly one player, built from the given id and store.
			var query = new GetPlayerInfoMultiStoreRequest
			{
				Players = new List<GetPlayerInfoMultiStoreRequest.Player>(1)
				{
					new GetPlayerInfoMultiStoreRequest.Player
					{
						Id = id,
						Store = store
					}
				}
			};
			return ApplicationContext.HangarClient.Request<ViewInfoResponse>("v1/player/get-player-info-multi-store", query,
				result =>
				{
					// One player was requested, so any other profile count is reported as
					// UNKNOWN with status 200.
					if (result.profiles.Count != 1)
					{
						onFail(200, ResponseError.UNKNOWN, null);
						return;
					}
					
					onComplete(result.profiles[0]);
				},
				onFail);
		}

		public Holder Subscribe(Action<BeanWithId> action, ErrorCallback onError)
		{
			string method = "subscription";
			// Posts an empty body, and the answer arrives as a BeanWithId.
			return DoPost(method, new object(), action, onError);
		}

		public Holder SetCountry(string country, Action onSuccess, ErrorCallback onError)
		{
			// The country travels in the name field of a BeanWithName.
			return DoPost(
				"country-flag",
				new BeanWithName { name = country },
				onSuccess,
				onError);
		}
		
		/// <summary>
		/// A null or empty source falls back to the type name of the screen shown at that moment,
		/// read through MenuContext.CoreGameUI. That chain must be set up whenever a conversion is
		/// called without a source.
		/// </summary>
		private string GetValidSource(string source)
		{
			return string.IsNullOrEmpty(source) ? MenuContext.CoreGameUI.UIRoot.ScreensManager.currentScreen.ScreenType.ToString() : source;
		}

		/// <summary>
		/// A developer cheat on the player's account ("player/cheat"): currencies, experience,
		/// premium time or the garage, as the message sets them.
		/// </summary>
		public Holder Cheat(Cheat cheat, Action action, ErrorCallback onError)
		{
			return DoPost("cheat", cheat, action, onError);
		}

		/// <summary>
		/// Switches the automatic repair of the player's mechs ("player/autorepair", 1 on, 0 off).
		/// </summary>
		public Holder SetAutoRepair(bool value, Action action, ErrorCallback onError)
		{
			return DoPost("autorepair", new BeanWithInt(value ? 1 : 0), action, onError);
		}

		/// <summary>
		/// Asks the server to send this player a test push notification ("player/testpush").
		/// </summary>
		public Holder TestSendPush(Action action, ErrorCallback onError)
		{
			return DoPost("testpush", new object(), action, onError);
		}
	}
}
