using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Squads2;
using ExitGames.Client.Photon;
using Game.Core;
using Game.Network;
using Tests.Network;
using Tests.Social;
using UnityEngine;

namespace Tests.Squads
{
	/// <summary>
	/// The squad jobs' world: the app with its hangar (routes answered as in HangarRoutes), the
	/// player loaded over REST from a loopback server, the player's context begun (its squad
	/// manager), and the server's pushes raised as Photon events.
	/// </summary>
	sealed class SquadHangar : System.IDisposable
	{
		public const string Me = "me";

		public readonly HangarRoutes Routes = new HangarRoutes();
		private readonly LoopbackServer _rest = new LoopbackServer();
		private readonly ProtoSerializer _serializer = new ProtoSerializer();

		/// <summary>
		/// fullPlayer: the XML inside the player's fullPlayer answer besides its id.
		/// </summary>
		public SquadHangar(string fullPlayer = "<level>7</level>")
		{
			UnityEngine.PlayerPrefs.DeleteAll();
			ApplicationContext.Manager = new Tasks.Manager();
			if (Object.FindObjectOfType<Client>() == null)
				new GameObject("Client").AddComponent<Client>();
			RestApiClient.API_URL = _rest.Url;
			_rest.Text = "<fullPlayer><id>" + Me + "</id>" + fullPlayer + "</fullPlayer>";
			var loaded = false;
			Player.Load(() => loaded = true, null);
			Run(() => loaded);
			// From here on the loopback answers the matchmaking login that session-bound hangar
			// requests (create, accept, reject) make first.
			_rest.Text = "<loginMatchMakingResponse><MatchMakingSessionId>7</MatchMakingSessionId></loginMatchMakingResponse>";
			Routes.Answers[Routing.Player.GetPlayerInfo] = new GetPlayersResponse { Players = new List<PlayerProfile>() };
			BeginPlayerContext();
		}

		/// <summary>
		/// Begins the player's context anew (its squad manager looks for a squad left behind).
		/// </summary>
		public void BeginPlayerContext()
		{
			var app = App.Instance;
			if (app.FindContext("PlayerContext") != null)
				app.EndContext("PlayerContext");
			app.BeginContext("PlayerContext");
		}

		public SquadManager Manager
		{
			get { return PlayerContext.SquadManager; }
		}

		public void Dispose()
		{
			App.Instance.EndContext("PlayerContext");
			Routes.Dispose();
			_rest.Dispose();
		}

		/// <summary>
		/// Answers the profile lookups of these players from now on.
		/// </summary>
		public void KnowPlayers(params string[] ids)
		{
			var profiles = new List<PlayerProfile>();
			foreach (var id in ids)
				profiles.Add(new PlayerProfile { Player = new BattleMechs.Client.Api.V1.Players.Player { Id = id } });
			Routes.Answers[Routing.Player.GetPlayerInfo] = new GetPlayersResponse { Players = profiles };
		}

		public static Squad State(params Squad.Slot[] slots)
		{
			return new Squad { Slots = new List<Squad.Slot>(slots) };
		}

		/// <summary>
		/// Makes the player's squad "sq" with the player alone in it, as the hangar answers a create.
		/// </summary>
		public void CreateSquad()
		{
			KnowPlayers(Me, "p2");
			Routes.Answers["squads-v2/create"] = new CreateSquadResponse { SquadId = "sq", State = State(new Squad.OnlineMember { PlayerId = Me }) };
			var created = false;
			Manager.Create(() => created = true, null);
			Run(() => created && Manager.Squad.SquadSlots != null);
		}

		/// <summary>
		/// The server pushes a notification of this type (PhotonEventsDispatcher reads it).
		/// </summary>
		public void Push(NotificationType type, object notification)
		{
			var data = new EventData { Code = OperationCode.PUSH_NOTIFICATION };
			using (var stream = new MemoryStream())
			{
				_serializer.Serialize(stream, notification);
				data[NetworkingPeer.DataKey] = stream.ToArray();
			}
			data[NetworkingPeer.ActorNrKey] = (int)type;
			PhotonCloud.SendEvent(PhotonNetwork.networkingPeer, data);
		}

		public static void Run(System.Func<bool> done, int milliseconds = 5000)
		{
			var watch = Stopwatch.StartNew();
			while (!done() && watch.ElapsedMilliseconds < milliseconds)
			{
				EngineLoop.RunFrame();
				System.Threading.Thread.Sleep(1);
			}
		}
	}
}
