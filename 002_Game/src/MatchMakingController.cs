using Game.Common;
using Game.Match;
using UnityEngine;

/// <summary>
/// The client's matchmaking (MatchMakingController.Instance): the level the player is matched by,
/// the way matches are found, and the match object made in a battle scene once it has loaded.
/// </summary>
public class MatchMakingController
{
	/// <summary>
	/// How matches are found: through the hangar server's queues or by the client's own
	/// matchmaker on a game server.
	/// </summary>
	public enum MatchMakingType
	{
		HangarBased,
		ServerBased
	}

	private static MatchMakingController _instance;
	private static IServerMatchmaker _matchmaker;

	/// <summary>
	/// The matchmaker of the hangar's battle button: queued on the game server, it loads the
	/// match the server's room notification names.
	/// </summary>
	public static IServerMatchmaker Matchmaker
	{
		get
		{
			return _matchmaker ?? (_matchmaker = new HangarBasedMatchmaker(new MatchMakingEventsNotifier(),
				BattleMechs.Client.RestApiClient.MatchMakingResource, Game.Core.ApplicationContext.MatchLoaderService));
		}
	}

	/// <summary>
	/// The player has left the match the hangar's matchmaker loaded: it goes back to idle (as on a
	/// disconnect, sending no leave), so that Play searches again.
	/// </summary>
	public static void MatchLeft()
	{
		var hangarBased = _matchmaker as HangarBasedMatchmaker;
		if (hangarBased != null)
		{
			hangarBased.HandleDisconnect();
		}
	}

	public static MatchMakingController Instance
	{
		get { return _instance ?? (_instance = new MatchMakingController()); }
	}

	public MatchMakingController()
	{
		CurrentType = MatchMakingType.HangarBased;
		Settings = new MatchMakingSettings();
	}

	public MatchMakingType CurrentType { get; set; }

	/// <summary>
	/// The modes the next search is for (a mode queue's); the first is searched. None set: King of
	/// the Hill.
	/// </summary>
	public System.Collections.Generic.List<BattleMechs.Client.Api.V1.Matchmaking2.GameMode> GameModes { get; set; }

	/// <summary>
	/// The match prefab a battle scene gets (MatchMakingSettings.MatchPrefab) and the matchmaker's
	/// other settings.
	/// </summary>
	public MatchMakingSettings Settings { get; set; }

	/// <summary>
	/// The level the player is matched by (Player.UpdatePlayerMatchmakingLevel finds it).
	/// </summary>
	public static int GetPlayerLevel()
	{
		return Player.matchmakingLevel;
	}

	/// <summary>
	/// Puts the match prefab into the scene loaded for a battle; null when there is no prefab,
	/// as Unity gives no object for a missing one.
	/// </summary>
	public NetworkMatch CreateMatch()
	{
		var prefab = Settings != null ? Settings.MatchPrefab : null;
		if (prefab == null)
		{
			return null;
		}
		return Object.Instantiate(prefab).FindIface<NetworkMatch>();
	}
}
