using BattleMechs.Client.Api.V1.Matchmaking2;
using Game.Match;
using UnityEngine;

namespace Game.Core
{
	/// <summary>
	/// Takes the player from matchmaking into the match: loads the room's map (its location), then
	/// puts the match's prefab in, set to the room (its id, map and game server).
	/// </summary>
	public class MatchLoaderService : IMatchLoaderService
	{
		public const string KOHMatchPrefab = "Matches/KOHMatch";

		public const string KOHBotMatchPrefab = "Matches/KOHBotMatch";

		public void LoadMatchScene(GameRoomInfo roomInfo, string source, int mmTime, string matchPrefab, string analyticsSource, MatchMakingType mmType = MatchMakingType.Regular)
		{
			Debug.Log(string.Format("MatchLoaderService: room {0} found in {1} s ({2}, {3})", roomInfo.GameId, mmTime, analyticsSource, mmType));
			ApplicationContext.LevelController.LoadScene(roomInfo.Location, -1, () => InstantiateMatch(roomInfo, matchPrefab), source);
		}

		/// <summary>
		/// The match prefab by the room's game type: King of the Hill with bots or without.
		/// </summary>
		public void LoadMatchScene(GameRoomInfo roomInfo, string source, int mmTime, string analyticsSource, MatchMakingType mmType = MatchMakingType.Regular)
		{
			var prefab = roomInfo.GameType == GameType.KingOfTheHill1WithBots ? KOHBotMatchPrefab : KOHMatchPrefab;
			LoadMatchScene(roomInfo, source, mmTime, prefab, analyticsSource, mmType);
		}

		private static void InstantiateMatch(GameRoomInfo roomInfo, string matchPrefab)
		{
			var prefab = Resources.Load<GameObject>(matchPrefab);
			if (prefab == null)
			{
				Debug.LogError("MatchLoaderService: no match prefab " + matchPrefab);
				return;
			}

			// The match connects in its Start, the next frame: its room is set before.
			var match = Object.Instantiate(prefab).GetComponent<NetworkMatch>();
			match.MatchId = roomInfo.GameId;
			match.locationName = roomInfo.Location;
			match.serverAddress = roomInfo.UdpAddress;
		}
	}
}
