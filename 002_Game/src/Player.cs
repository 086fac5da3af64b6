using System;
using System.Collections.Generic;
using Game.Core;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using Game.Mail;
using Scripts.Utils;
using Game.Localization;

/// <summary>
/// The signed-in player: the state the server sent last (FullPlayer), the server's custom
/// parameters, the squad the player is in, and the events that tell of changes.
/// </summary>
public static partial class Player
{
	public static event Action playerLoadedEvent;
	public static event Action playerReloadingEvent;
	public static event Action playerLevelUpEvent;
	public static event Action playerParamsChangedEvent;
	public static event Action playerNameChangedEvent;
	public static event Action playerCurrencyChangedEvent;
	public static event Action playerRateMeEvent;

	private const string DeviceIdentityType = "DEVICE";
	private const string PlayerContextName = "PlayerContext";

	private static readonly HashSet<string> _parsedInboxIds = new HashSet<string>();

	private static FullPlayer _data;

	public static bool isLoaded { get; private set; }

	/// <summary>
	/// Whether the game should ask the player to rate it: the garage or an inbox message says so;
	/// whoever asks clears it.
	/// </summary>
	public static bool isNeedShowRateMe;

	/// <summary>
	/// The last level up: the new level and the money the update that brought it gave; null
	/// before any.
	/// </summary>
	public static LevelUpInfo lastLevelUpInfo { get; private set; }

	public static FullPlayer serverPlayerData
	{
		get { return _data; }
	}

	public static FullPlayer ServerPlayerData
	{
		get { return _data; }
	}

	/// <summary>
	/// The server's switches and limits; null until the server has sent them.
	/// </summary>
	public static CustomParamsMessage serverCustomParamsData { get; private set; }

	/// <summary>
	/// The hangar presets switches and counts, read from the server's data as it stands.
	/// </summary>
	public static readonly IPresetsServerDataProvider PresetsServerData = new PlayerPresetsServerData();

	public static CustomParamsMessage CustomParamsData
	{
		get { return serverCustomParamsData; }
	}

	/// <summary>
	/// Whether modules may be switched on for hard currency, as the server's switch says.
	/// </summary>
	public static bool ModulesActivateForHardEnabled
	{
		get { return serverCustomParamsData != null && serverCustomParamsData.ModulesActivateForHardEnabled; }
	}

	/// <summary>
	/// Whether the hangar shows the mechs' skins, as the server's switch says.
	/// </summary>
	public static bool skinsEnabled
	{
		get { return serverCustomParamsData != null && serverCustomParamsData.skinsEnabled; }
	}

	private static bool? _isTutorialNeeded;

	/// <summary>
	/// Whether the battle tutorial is shown: as the server's switch says, unless set (an account
	/// that was linked from another device skips it).
	/// </summary>
	public static bool isTutorialNeeded
	{
		get { return _isTutorialNeeded ?? (serverCustomParamsData != null && serverCustomParamsData.showTutorial); }
		set { _isTutorialNeeded = value; }
	}

	/// <summary>
	/// Whether the platform's social service (achievements) has a signed-in user.
	/// </summary>
	public static bool isLoggedInSocial
	{
		get { return UnityEngine.Social.localUser.authenticated; }
	}

	/// <summary>
	/// The player's mechs.
	/// </summary>
	public static readonly PlayerGarage garage = new PlayerGarage();

	/// <summary>
	/// The player's equipment.
	/// </summary>
	public static readonly EquipmentAdapter equipment = new EquipmentAdapter();

	public static string squadId;

	public static int squadServerIndex;

	public static bool isSquadLeader;

	/// <summary>
	/// The festivals the server last reported (the menu's services keep it); null until then.
	/// </summary>
	public static System.Collections.Generic.List<BattleMechs.Client.Message.Festival.FestivalInfoMessage> FestivalInfos { get; set; }

	public static string id
	{
		get { return _data != null ? _data.id : null; }
	}

	public static string name
	{
		get { return _data != null ? _data.name : null; }
		set
		{
			if (_data == null || _data.name == value)
			{
				return;
			}

			_data.name = value;
			playerNameChangedEvent.SafeInvoke();
		}
	}

	public static int level
	{
		get { return _data != null ? _data.level : 0; }
	}

	/// <summary>
	/// The level the matchmaking pairs the player by, as UpdatePlayerMatchmakingLevel last found it.
	/// </summary>
	public static int matchmakingLevel { get; private set; }

	/// <summary>
	/// The highest matchmaking level of the mechs that can go to battle (PlayerGarage.AvailableMechs,
	/// found first if they weren't yet); the player's level when there is none.
	/// </summary>
	public static void UpdatePlayerMatchmakingLevel()
	{
		if (garage.AvailableMechs == null)
		{
			garage.UpdateAvailableMechs();
		}
		var result = 0;
		foreach (var mech in garage.AvailableMechs)
		{
			result = Math.Max(result, mech.matchmakingLevel);
		}
		matchmakingLevel = result > 0 ? result : level;
	}

	public static int experience
	{
		get { return _data != null ? _data.experience : 0; }
	}

	public static int experienceForPrevLevel
	{
		get { return _data != null ? _data.currentLevelThreshold : 0; }
	}

	public static int experienceForNextLevel
	{
		get { return _data != null ? _data.nextLevelThreshold : 0; }
	}

	public static long softMoney
	{
		get { return _data != null ? _data.softMoney : 0; }
	}

	public static int hardMoney
	{
		get { return _data != null ? _data.hardMoney : 0; }
	}

	public static int researchPoints
	{
		get { return _data != null ? _data.researchPoints : 0; }
	}

	/// <summary>
	/// Whether the laboratory is open to the player: the server's params show it and the level has
	/// reached it.
	/// </summary>
	public static bool LaboratoryIsEnabled
	{
		get { return Laboratory.LaboratoryButtonVisible && Laboratory.LaboratoryButtonAccessible; }
	}

	/// <summary>
	/// Whether the battle shows the target lock button (the menu's option, kept on the device; shown
	/// until turned off).
	/// </summary>
	public static bool showLockChangeTarget
	{
		get { return UnityEngine.PlayerPrefs.GetInt(ShowLockChangeTargetKey, 1) == 1; }
		set { UnityEngine.PlayerPrefs.SetInt(ShowLockChangeTargetKey, value ? 1 : 0); }
	}

	private const string ShowLockChangeTargetKey = "ShowLockChangeTarget";

	public static bool autoRepair
	{
		get { return _data != null && _data.autoRepair; }
	}

	public static string battleTag
	{
		get { return _data != null ? _data.tag : null; }
	}

	public static int leagueScore
	{
		get { return _data != null ? _data.leagueScores : 0; }
	}

	public static Collection<string> helpdeskGroups
	{
		get { return _data != null ? _data.helpdeskGroups : null; }
	}

	/// <summary>
	/// Seconds of premium left by the server's clock; 0 without premium.
	/// </summary>
	public static long premiumRestTime
	{
		get
		{
			var rest = _data != null ? (_data.premiumUntil - ServerTimeUtils.currentServerTime) / 1000 : 0;
			return rest > 0 ? rest : 0;
		}
	}

	/// <summary>
	/// Whether the game may share (the server's disableShare off).
	/// </summary>
	public static bool ShareIsEnabled
	{
		get { return serverCustomParamsData != null && !serverCustomParamsData.disableShare; }
	}

	public static bool isPremium
	{
		get { return premiumRestTime > 0; }
	}

	/// <summary>
	/// Premium time left (seconds) below which the game offers to prolong it.
	/// </summary>
	public static int premiumProlongateThreshold
	{
		get { return serverCustomParamsData != null ? serverCustomParamsData.premiumProlongateThreshold : 0; }
	}

	/// <summary>
	/// The percent premium adds to a battle's silver (the server's premiumPercentage: 190 is x2.9).
	/// </summary>
	public static int premiumPlusSC
	{
		get { return serverCustomParamsData != null ? serverCustomParamsData.premiumPercentage : 0; }
	}

	/// <summary>
	/// The percent premium adds to a battle's experience; the server names one premium percentage
	/// for both.
	/// </summary>
	public static int premiumPlusXP
	{
		get { return serverCustomParamsData != null ? serverCustomParamsData.premiumPercentage : 0; }
	}

	public static bool clansDisabled
	{
		get { return serverCustomParamsData != null && serverCustomParamsData.clansDisabled; }
	}

	/// <summary>
	/// Whether the player has accepted the licence agreement; the login tells the server.
	/// </summary>
	public static bool eulaChecked;

	/// <summary>
	/// Signs this device in (its identity, locale, store and model): the server's session becomes
	/// the one every later request carries (AbstractResource.PlayerId, SessionId), and the signed-in
	/// player's context begins.
	/// </summary>
	public static Holder Login(Action onSuccess, Action<PlayerRequestFailInfo> onFail)
	{
		if (string.IsNullOrEmpty(AbstractResource.IdentityId))
		{
			AbstractResource.IdentityType = DeviceIdentityType;
			AbstractResource.IdentityId = UnityEngine.SystemInfo.deviceUniqueIdentifier;
		}
		var message = new LoginMessage
		{
			identityType = AbstractResource.IdentityType,
			identityId = AbstractResource.IdentityId,
			playerId = AbstractResource.PlayerId,
			pushId = AbstractResource.PushId,
			locale = Localization.language,
			store = AbstractResource.Store.ToString(),
			device = UnityEngine.SystemInfo.deviceModel,
			EulaChecked = eulaChecked
		};
		return RestApiClient.PlayerResource.Login(message, session =>
		{
			AbstractResource.PlayerId = session.playerId;
			AbstractResource.SessionId = session.sessionId;
			if (App.Instance.FindContext(PlayerContextName) == null)
			{
				App.Instance.BeginContext(PlayerContextName);
			}
			onSuccess.SafeInvoke();
		}, (status, code, error) => onFail.SafeInvoke(RestClientUtils.GetFailInfo(status, code, error)));
	}

	/// <summary>
	/// Asks the server for the garage and takes what it carries: the server's parameters, the
	/// types of mechs, equipment and modules, and whether to ask for a rating.
	/// </summary>
	public static Holder LoadGarage(Action onSuccess, Action<PlayerRequestFailInfo> onFail)
	{
		var request = new GarageRequestMessage { Store = AbstractResource.Store };
		return RestApiClient.PlayerResource.Garage(request, garage =>
		{
			serverCustomParamsData = garage.customParamsMessage;
			Quests.apply(garage);
			if (garage.showRateUs == true)
			{
				isNeedShowRateMe = true;
				playerRateMeEvent.SafeInvoke();
			}
			if (garage.types != null)
			{
				ShopMechsService.SetServerMechTypes(garage.types.mechTypes);
				EquipmentAdapter.SetServerEquipmentTypes(garage.types.equipmentTypes);
				PlayerContext.ModulePrototypeService.ModuleProtos = garage.types.moduleProtos;
			}
			onSuccess.SafeInvoke();
		}, (status, code, error) => onFail.SafeInvoke(RestClientUtils.GetFailInfo(status, code, error)));
	}

	/// <summary>
	/// Asks the server for the player's full state; playerLoadedEvent follows when it arrives.
	/// </summary>
	public static Holder Load(Action onSuccess, ErrorCallback onError)
	{
		return RestApiClient.PlayerResource.FullInfo(fullPlayer =>
		{
			Apply(fullPlayer, true);
			isLoaded = true;
			MailMessenger.AddMessageToInbox(new PlayerGarageMessageUpdated());
			playerLoadedEvent.SafeInvoke();
			onSuccess.SafeInvoke();
		}, onError);
	}

	/// <summary>
	/// Forgets that the player is loaded and loads again.
	/// </summary>
	public static void Reload()
	{
		isLoaded = false;
		playerReloadingEvent.SafeInvoke();
		Load(null, null);
	}

	public static Holder LoadLightInfo()
	{
		return LoadLightInfo(null, null);
	}

	/// <summary>
	/// Refreshes level, money and the like from the server's light view of the player.
	/// </summary>
	public static Holder LoadLightInfo(Action onSuccess, ErrorCallback onError = null)
	{
		return RestApiClient.PlayerResource.LightInfo(fullPlayer =>
		{
			Apply(fullPlayer, false);
			onSuccess.SafeInvoke();
		}, onError);
	}

	/// <summary>
	/// Hands the player's inbox to the mail, each message once: rewards as RewardMailMessage, the
	/// rest as InboxMailMessage; a rate-the-app message asks for a rating.
	/// </summary>
	public static void ParseInbox()
	{
		if (_data == null || _data.inboxMessages == null)
		{
			return;
		}

		foreach (var message in _data.inboxMessages)
		{
			if (!_parsedInboxIds.Add(message.id))
			{
				continue;
			}
			if (message.type == InboxType.RATE_APP)
			{
				isNeedShowRateMe = true;
			}
			else if (message.type == InboxType.REWARD)
			{
				MailMessenger.AddMessageToInbox(new RewardMailMessage(message));
			}
			else
			{
				MailMessenger.AddMessageToInbox(new InboxMailMessage(message));
			}
		}
	}

	/// <summary>
	/// Takes the money totals and premium end that a quest's claim or skip answers; tells of
	/// changed money. Nothing happens before the player has loaded.
	/// </summary>
	public static void Apply(QuestEndResult result)
	{
		if (_data == null || result == null)
		{
			return;
		}
		var changed = _data.softMoney != result.softMoney || _data.hardMoney != result.hardMoney;
		_data.softMoney = result.softMoney;
		_data.hardMoney = result.hardMoney;
		_data.researchPoints = result.rpMoney;
		_data.premiumUntil = result.premiumUntil;
		if (changed)
		{
			playerCurrencyChangedEvent.SafeInvoke();
		}
		playerParamsChangedEvent.SafeInvoke();
	}

	/// <summary>
	/// Takes the state the server sent (all of it, or only level, money and premium from a light
	/// view) and tells of a level up, changed money and changed params.
	/// </summary>
	private static void Apply(FullPlayer fresh, bool full)
	{
		var previous = _data;
		if (full || previous == null)
		{
			_data = fresh;
		}
		if (previous == null)
		{
			return;
		}

		var previousLevel = previous.level;
		var previousSoft = previous.softMoney;
		var previousHard = previous.hardMoney;
		if (!full)
		{
			_data.level = fresh.level;
			_data.experience = fresh.experience;
			_data.currentLevelThreshold = fresh.currentLevelThreshold;
			_data.nextLevelThreshold = fresh.nextLevelThreshold;
			_data.softMoney = fresh.softMoney;
			_data.hardMoney = fresh.hardMoney;
			_data.researchPoints = fresh.researchPoints;
			_data.premiumUntil = fresh.premiumUntil;
			_data.leagueScores = fresh.leagueScores;
		}

		if (_data.level > previousLevel)
		{
			lastLevelUpInfo = new LevelUpInfo(_data.level, _data.softMoney - previousSoft, _data.hardMoney - previousHard);
			playerLevelUpEvent.SafeInvoke();
		}

		if (_data.softMoney != previousSoft || _data.hardMoney != previousHard)
		{
			playerCurrencyChangedEvent.SafeInvoke();
		}

		playerParamsChangedEvent.SafeInvoke();
	}

	/// <summary>
	/// A level up: the new level and its soft and hard money reward; used once it has been shown.
	/// </summary>
	public class LevelUpInfo
	{
		public readonly int newLevel;
		public readonly long rewardSC;
		public readonly int rewardHC;
		public bool used;

		public LevelUpInfo(int newLevel, long rewardSC, int rewardHC)
		{
			this.newLevel = newLevel;
			this.rewardSC = rewardSC;
			this.rewardHC = rewardHC;
		}
	}
}
