// Stands in for the game server's request handlers: the answers by route, shared by REST and the hangar's Photon requests.
using System;
using System.Collections.Generic;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Leagues;
using BattleMechs.Client.Api.V1.Matchmaking2;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Battle;
using BattleMechs.Client.Message.Offer;

namespace GameServer
{
	/// <summary>
	/// The server's answers by route ("player/fullinfo", "v1/clan/settings" ...), the same for REST
	/// and the hangar's Photon requests. A route's tail after its name is its parameters
	/// ("balance/actual/0/null"). Everything but the login needs the session the login gave (a
	/// Photon request comes from a client the hangar room already knows). An ErrorMessage answer
	/// is a failure; a null answer is success without data.
	/// </summary>
	internal sealed partial class Routes
	{
		/// <summary>
		/// Stands for the session of a Photon request, which carries none.
		/// </summary>
		public const string PhotonSession = "photon";

		private delegate object Handler(string parameters, Func<Type, object> read);

		private readonly Dictionary<string, Handler> _handlers = new Dictionary<string, Handler>();

		/// <summary>
		/// The routes that need no session.
		/// </summary>
		private readonly HashSet<string> _openRoutes = new HashSet<string> { "player/login" };
		private string _sessionId;

		public Routes(PlayerData data)
		{
			Data = data;
			_handlers["player/login"] = Login;
			_handlers["player/garage"] = (p, read) => Garage();
			_handlers["player/fullinfo"] = (p, read) => OwnPlayer(p);
			_handlers["player/lightinfo"] = (p, read) => OwnPlayer(p);
			_handlers["balance/actual"] = (p, read) => Balance(p, false);
			_handlers["balance/version"] = (p, read) => Balance(p, true);
			_handlers["player/verifypurchase"] = (p, read) => Unpaid();
			_handlers["player/verifypremium"] = (p, read) => Unpaid();
			_handlers["common/rate"] = RateAnswer;
			_handlers["matchmaking/join"] = (p, read) => JoinMatchmaking(p);
			_handlers["matchmaking/leave"] = (p, read) => LeaveMatchmaking();
			_handlers["battle/territorycontrol/submit"] = SubmitBattle;
			_handlers["battle/territorycontrol/result"] = BattleResultOf;
			_handlers["offer/list"] = (p, read) => Data.Offers;
			_handlers["offer/mark-as-read"] = MarkOffersRead;
			_handlers["offer/purchase"] = PurchaseOffer;
			_handlers["product/list"] = (p, read) => Data.Products;
			_handlers["proposal/active"] = (p, read) => new AllProposalsMessage { proposals = new List<ProposalMessage>() };
			AddClanRoutes();
			AddClanScreenRoutes();
			AddLeagueRoutes();
			AddSaleRoutes();
			AddUpgradeRoutes();
			AddModuleRoutes();
			AddWorkshopRoutes();
			AddSquadRoutes();
			AddFestivalRoutes();
			AddQuestRoutes();
			AddGachaRoutes();
			AddLabRoutes();
			AddBenchmarkRoutes();
			AddShopRoutes();
			AddInboxRoutes();
			AddBuffRoutes();
			AddNavRoutes();
			AddEquip2Routes();
		}

		public PlayerData Data { get; private set; }

		public bool RefuseLogin { get; set; }

		/// <summary>
		/// The game mode the player is queued for, or null when not queued.
		/// </summary>
		public GameMode? QueuedFor { get; private set; }

		/// <summary>
		/// The result the server gives each battle submitted from now on.
		/// </summary>
		public BattleResultMessage NextBattleResult { get; set; }

		private readonly Dictionary<string, BattleResultMessage> _battleResults = new Dictionary<string, BattleResultMessage>();

		/// <summary>
		/// The HTTP status (or Photon return code) of an error: 401 without a session, 403 for a
		/// suspended account, 404 for an unknown route or record, 200 for "not modified" (it is
		/// told in the body), else 400.
		/// </summary>
		public static int Status(ErrorMessage error)
		{
			switch (error.code)
			{
				case "NOT_MODIFIED":
					return 200;
				case "NOT_AUTHORIZED":
					return 401;
				case "ACCOUNT_SUSPENDED":
					return 403;
				case "NOT_FOUND":
					return 404;
			}
			return 400;
		}

		/// <summary>
		/// The answer to the route; read gives the request's body as the type the route takes.
		/// </summary>
		public object Answer(string path, string session, Func<Type, object> read)
		{
			string route = path;
			while (!_handlers.ContainsKey(route))
			{
				int slash = route.LastIndexOf('/');
				if (slash < 0)
					return new ErrorMessage(ResponseError.NOT_FOUND) { error = "No route " + path };
				route = route.Substring(0, slash);
			}
			if (!_openRoutes.Contains(route) && session != PhotonSession && (_sessionId == null || session != _sessionId))
				return new ErrorMessage(ResponseError.NOT_AUTHORIZED) { error = "No session" };
			string parameters = path.Length > route.Length ? path.Substring(route.Length + 1) : string.Empty;
			return _handlers[route](parameters, read);
		}

		private object Login(string parameters, Func<Type, object> read)
		{
			var login = read(typeof(LoginMessage)) as LoginMessage;
			if (login == null)
				return new ErrorMessage(ResponseError.WRONG_ARGUMENT) { error = "No login message" };
			if (RefuseLogin)
			{
				var refusal = new LoginErrorMessage { code = ResponseError.ACCOUNT_SUSPENDED.ToString(), error = "The account is suspended" };
				refusal.codes = new List<string> { refusal.code };
				return refusal;
			}
			_sessionId = Guid.NewGuid().ToString("N");
			return new SessionMessage { playerId = Data.Player.id, sessionId = _sessionId, identity = login.identityId };
		}

		/// <summary>
		/// No app-store receipt is paid: each is refused and nothing is credited.
		/// </summary>
		private static ErrorMessage Unpaid()
		{
			return new ErrorMessage(ResponseError.SIGNATURE_MISMATCH) { error = "The purchase is not paid" };
		}

		/// <summary>
		/// The player answered the rate prompt: the garage stops asking, unless the answer is later.
		/// </summary>
		private object RateAnswer(string parameters, Func<Type, object> read)
		{
			var choice = read(typeof(BeanWithId)) as BeanWithId;
			if (choice == null)
				return new ErrorMessage(ResponseError.WRONG_ARGUMENT) { error = "No answer" };
			if (choice.id != RateResponses.LATER)
			{
				Data.Garage.showRateUs = false;
				if (Data.Player.inboxMessages != null)
					Data.Player.inboxMessages.RemoveAll(m => m.type == InboxType.RATE_APP);
			}
			return null;
		}

		private GarageMessage Garage()
		{
			var garage = Data.Garage;
			garage.fullPlayer = Data.Player;
			return garage;
		}

		/// <summary>
		/// The player, asked for as the session's own or by its id; any other id is not found.
		/// </summary>
		private object OwnPlayer(string playerId)
		{
			if (playerId.Length > 0 && playerId != Data.Player.id)
				return new ErrorMessage(ResponseError.NOT_FOUND) { error = "No player " + playerId };
			return Data.Player;
		}

		/// <summary>
		/// "type/version": the actual balance, or NOT_MODIFIED when the version is the actual one;
		/// an exact version is served only when it is the one held.
		/// </summary>
		private object Balance(string parameters, bool exact)
		{
			string[] parts = parameters.Split('/');
			string version = parts.Length > 1 ? Uri.UnescapeDataString(parts[1]) : null;
			bool actual = version == Data.Balance.Signature;
			if (exact)
				return actual ? (object)Data.Balance : new ErrorMessage(ResponseError.NOT_FOUND) { error = "No balance " + version };
			return actual ? new ErrorMessage(ResponseError.NOT_MODIFIED) : (object)Data.Balance;
		}

		/// <summary>
		/// "join/Mode": queues the player for the mode (a join while queued changes the mode); an
		/// unknown mode is refused.
		/// </summary>
		private object JoinMatchmaking(string parameters)
		{
			GameMode mode;
			if (!Enum.TryParse(parameters, out mode) || !Enum.IsDefined(typeof(GameMode), mode))
				return new ErrorMessage(ResponseError.WRONG_ARGUMENT) { error = "No game mode " + parameters };
			QueuedFor = mode;
			Joins++;
			return new JoinMatchmakingResponse { MillisTillEstimatedMatchingFinish = Server.MatchingEstimateMillis };
		}

		/// <summary>
		/// The number of matchmaking joins answered so far.
		/// </summary>
		public int Joins { get; private set; }

		/// <summary>
		/// Takes the player out of the queue into a King of the Hill room on the first map; null
		/// when the player left or joined again since that join.
		/// </summary>
		public GameRoomInfo CreateRoom(int join)
		{
			if (QueuedFor == null || join != Joins)
				return null;
			QueuedFor = null;
			return NewRoom();
		}

		/// <summary>
		/// A new room of the server's game type on the first map.
		/// </summary>
		private static GameRoomInfo NewRoom()
		{
			return new GameRoomInfo { GameId = "room-" + Guid.NewGuid().ToString("N"), Location = "Springfield", GameType = Server.RoomGameType };
		}

		private object LeaveMatchmaking()
		{
			QueuedFor = null;
			return null;
		}
	
		/// <summary>
		/// The offers named are read from now (the first read time stays); popups need no record.
		/// </summary>
		private object MarkOffersRead(string parameters, Func<Type, object> read)
		{
			var marks = read(typeof(OfferMarkAsReadMessage)) as OfferMarkAsReadMessage;
			if (marks == null)
				return new ErrorMessage(ResponseError.WRONG_ARGUMENT) { error = "Nothing to mark" };
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			if (marks.offers != null)
				foreach (var mark in marks.offers)
				{
					var offer = Data.Offers.offers.Find(o => o.Id == mark.id);
					if (offer != null && offer.FirstReadTime == null)
						offer.FirstReadTime = now;
				}
			return null;
		}

		/// <summary>
		/// A battle's log: the battle gets the result set for it (NextBattleResult), kept under the
		/// battle's id, and the rewards' soft money goes to the player.
		/// </summary>
		private object SubmitBattle(string parameters, Func<Type, object> read)
		{
			var log = read(typeof(BattleLog)) as BattleLog;
			if (log == null || string.IsNullOrEmpty(log.id))
				return new ErrorMessage(ResponseError.WRONG_ARGUMENT) { error = "No battle log" };
			if (_battleResults.ContainsKey(log.id))
				return _battleResults[log.id];
			var result = NextBattleResult ?? DefaultBattleResult();
			_battleResults[log.id] = result;
			if (result.rewards != null)
				foreach (var reward in result.rewards)
					Data.Player.softMoney += reward.softAmount;
			return result;
		}

		/// <summary>
		/// The result kept for a submitted battle (the body names it); another battle is not found.
		/// </summary>
		private object BattleResultOf(string parameters, Func<Type, object> read)
		{
			var battle = read(typeof(BeanWithId)) as BeanWithId;
			BattleResultMessage result;
			if (battle == null || battle.id == null || !_battleResults.TryGetValue(battle.id, out result))
				return new ErrorMessage(ResponseError.NOT_FOUND) { error = "No battle " + (battle == null ? null : battle.id) };
			return result;
		}

		/// <summary>
		/// Buys an offer priced in soft or hard currency: the price is taken, the currency and buff items are
		/// given and the player's totals answered. An offer priced in real money needs the store's
		/// receipt, so it is refused as unpaid; a sold-out offer is forbidden.
		/// </summary>
		private object PurchaseOffer(string parameters, Func<Type, object> read)
		{
			var buy = read(typeof(OfferBuyMessage)) as OfferBuyMessage;
			var offer = buy != null ? Data.Offers.offers.Find(o => o.Id == buy.id) : null;
			if (offer == null)
				return new ErrorMessage(ResponseError.NOT_FOUND) { error = "No offer " + (buy != null ? buy.id : null) };
			if (offer.MaxBuyCount > 0 && offer.BuyCount >= offer.MaxBuyCount)
				return new ErrorMessage(ResponseError.FORBIDDEN) { error = "The offer is sold out" };
			var price = offer.Price != null ? offer.Price.virtualPrice : null;
			if (price == null)
				return Unpaid();
			var player = Data.Player;
			var answer = new VerifyPurchaseResponse();
			if (!Pay(price.currency, -price.count, answer))
				return new ErrorMessage(ResponseError.NOT_ENOUGH_MONEY) { error = "Not enough " + price.currency };
			if (offer.Items != null)
				foreach (var item in offer.Items)
				{
					if (item.currency != null)
						Pay(item.currency.currency, item.currency.count, answer);
					StoreBuffs(item.buffs);
				}
			offer.BuyCount++;
			answer.softCount = player.softMoney;
			answer.hardCount = player.hardMoney;
			answer.rpCount = player.researchPoints;
			answer.influenceCount = player.influence;
			answer.transactionTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			return answer;
		}

		/// <summary>
		/// Adds the amount (taken when negative) of soft or hard currency to the player; false,
		/// changing nothing, when the player has too little or the currency is another.
		/// </summary>
		private bool Pay(string currency, long amount, VerifyPurchaseResponse answer)
		{
			var player = Data.Player;
			if (currency == "SOFT" && player.softMoney + amount >= 0)
			{
				player.softMoney += amount;
				answer.deltaSoft += (int)amount;
				return true;
			}
			if (currency == "HARD" && player.hardMoney + amount >= 0)
			{
				player.hardMoney += (int)amount;
				answer.deltaHard += (int)amount;
				return true;
			}
			return false;
		}
	}
}
