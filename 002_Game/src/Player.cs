using System;
using Game.Core;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using Game.Mail;
using Scripts.Utils;

/// <summary>
/// The signed-in player: the state the server sent last (FullPlayer), the server's custom
/// parameters, the squad the player is in, and the events that tell of changes.
/// </summary>
public static class Player
{
	public static event Action playerLoadedEvent;
	public static event Action playerReloadingEvent;
	public static event Action playerLevelUpEvent;
	public static event Action playerParamsChangedEvent;
	public static event Action playerNameChangedEvent;
	public static event Action playerCurrencyChangedEvent;

	private static FullPlayer _data;

	public static bool isLoaded { get; private set; }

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

	public static bool clansDisabled
	{
		get { return serverCustomParamsData != null && serverCustomParamsData.clansDisabled; }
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
			playerLevelUpEvent.SafeInvoke();
		}

		if (_data.softMoney != previousSoft || _data.hardMoney != previousHard)
		{
			playerCurrencyChangedEvent.SafeInvoke();
		}

		playerParamsChangedEvent.SafeInvoke();
	}
}
