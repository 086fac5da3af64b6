// Stands in for the game's server: the REST API over HTTP on 127.0.0.1 and the hangar routes that HangarClient sends through Photon.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using ExitGames.Client.Photon;
using Game.Network;
using MessagePack;

namespace GameServer
{
	/// <summary>
	/// The game server's stand-in: one player from its data folder, served on 127.0.0.1 at
	/// {Url}/{folder}/{command} (XML, or MessagePack when the request accepts it) and through
	/// PhotonCloud.OperationHandler (protobuf), both by the same routes (Routes).
	/// </summary>
	public sealed partial class Server : IDisposable
	{
		private readonly Routes _routes;
		private readonly ProtoSerializer _serializer = new ProtoSerializer();
		private HttpListener _listener;
		private Func<PhotonPeer, byte, Dictionary<byte, object>, OperationResponse> _operationHandler;
		private PhotonPeer _hangarPeer;

		/// <summary>
		/// Reads the player, the garage and the balance from the folder's data files.
		/// </summary>
		public Server(string dataFolder)
		{
			_routes = new Routes(new PlayerData(dataFolder));
			_routes.Push = Push;
		}

		/// <summary>
		/// The Data folder beside this assembly.
		/// </summary>
		public static string DefaultDataFolder
		{
			get { return Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "Data"); }
		}

		/// <summary>
		/// The address RestApiClient.API_URL takes; null until started.
		/// </summary>
		public string Url { get; private set; }

		/// <summary>
		/// The player as the server holds it.
		/// </summary>
		public FullPlayer Player
		{
			get { return _routes.Data.Player; }
		}

		/// <summary>
		/// The estimate of the wait that a matchmaking join answers; once it passes, the server
		/// makes the queued player's room.
		/// </summary>
		public static long MatchingEstimateMillis = 20000;

		/// <summary>
		/// The game type of the rooms the server makes: no other player comes, so King of the Hill
		/// against bots.
		/// </summary>
		public static BattleMechs.Client.Api.V1.Matchmaking2.GameType RoomGameType = BattleMechs.Client.Api.V1.Matchmaking2.GameType.KingOfTheHill1WithBots;

		/// <summary>
		/// How long the league season lasts from a server's start (a week); 0: it has just ended
		/// when the game starts, so the player's season reward waits to be claimed.
		/// </summary>
		public static long SeasonMillis = 7L * 24 * 3600 * 1000;

		/// <summary>
		/// The game mode the player is queued for, or null when not queued.
		/// </summary>
		public BattleMechs.Client.Api.V1.Matchmaking2.GameMode? QueuedFor
		{
			get { return _routes.QueuedFor; }
		}

		/// <summary>
		/// The result the server gives each battle submitted from now on (null: a completed battle
		/// with nothing more).
		/// </summary>
		public BattleMechs.Client.Message.Battle.BattleResultMessage NextBattleResult
		{
			get { return _routes.NextBattleResult; }
			set { _routes.NextBattleResult = value; }
		}

		/// <summary>
		/// How long a workshop contract started from now on takes, in milliseconds.
		/// </summary>
		public long WorkshopContractMillis
		{
			get { return _routes.WorkshopContractMillis; }
			set { _routes.WorkshopContractMillis = value; }
		}

		/// <summary>
		/// The benchmark reports posted (Routes.BenchmarkReportRoute), as they came.
		/// </summary>
		public IList<string> BenchmarkReports
		{
			get { lock (_routes) return _routes.BenchmarkReports.ToArray(); }
		}

		/// <summary>
		/// How long a laboratory research started from now on takes, in milliseconds.
		/// </summary>
		public long LabResearchMillis
		{
			get { return _routes.LabResearchMillis; }
			set { _routes.LabResearchMillis = value; }
		}

		/// <summary>
		/// Refuses each login as for a suspended account (LoginErrorMessage, ACCOUNT_SUSPENDED).
		/// </summary>
		public bool RefuseLogin
		{
			get { return _routes.RefuseLogin; }
			set { _routes.RefuseLogin = value; }
		}

		/// <summary>
		/// Listens on 127.0.0.1 at the port (0: a free one) and answers the hangar's Photon
		/// operations.
		/// </summary>
		public void Start(int port)
		{
			if (port == 0)
			{
				var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			_listener = new HttpListener();
			_listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
			_listener.Start();
			Url = string.Format("http://127.0.0.1:{0}/api", port);
			_operationHandler = Answer;
			PhotonCloud.OperationHandler = _operationHandler;
			Task.Run(Serve);
		}

		/// <summary>
		/// Stops listening and takes its handler off Photon (unless another took its place).
		/// </summary>
		public void Dispose()
		{
			if (_operationHandler != null && PhotonCloud.OperationHandler == _operationHandler)
				PhotonCloud.OperationHandler = null;
			_operationHandler = null;
			if (_listener != null)
				_listener.Close();
			_listener = null;
		}

		private async Task Serve()
		{
			var listener = _listener;
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await listener.GetContextAsync();
				}
				catch (Exception)
				{
					return;
				}
				try
				{
					Reply(context);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine("[GameServer] " + context.Request.Url + ": " + e);
					context.Response.StatusCode = 500;
				}
				context.Response.Close();
			}
		}

		private void Reply(HttpListenerContext context)
		{
			var request = context.Request;
			string path = request.Url.AbsolutePath.TrimStart('/');
			path = path.StartsWith("api/") ? path.Substring(4) : path;
			string body;
			using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
				body = reader.ReadToEnd();

			string session = request.Headers[BattleMechs.Client.Tasks.WWWBaseTask.SessionIdHeader];
			object answer;
			lock (_routes)
				answer = _routes.Answer(path, session, type => body.Length == 0 ? null : type == typeof(string) ? body : Deserialize(type, body));
			if (answer is BattleMechs.Client.Api.V1.Matchmaking2.JoinMatchmakingResponse)
				MakeRoomLater(_routes.Joins);

			var response = context.Response;
			var error = answer as ErrorMessage;
			response.StatusCode = error != null ? Routes.Status(error) : 200;
			if (answer == null)
			{
				response.AddHeader("X-DATA", "NO");
				return;
			}
			byte[] data = null;
			string accept = request.Headers["Accept"];
			if (error == null && accept != null && accept.Contains(MsgPackContent.ContentType))
			{
				data = MessagePackSerializer.NonGeneric.Serialize(answer.GetType(), answer, MsgPackContent.Resolver);
				response.ContentType = MsgPackContent.ContentType;
			}
			else
			{
				data = Encoding.UTF8.GetBytes(AbstractResource.Serialize(answer));
				response.ContentType = "application/xml";
			}
			response.OutputStream.Write(data, 0, data.Length);
		}

		private static object Deserialize(Type type, string xml)
		{
			var serializer = new System.Xml.Serialization.XmlSerializer(type);
			using (var reader = new StringReader(xml))
				return serializer.Deserialize(reader);
		}

		/// <summary>
		/// A hangar request (OperationCode.REQUEST): its route, number and protobuf body, answered
		/// with the route's answer or its error.
		/// </summary>
		private OperationResponse Answer(PhotonPeer peer, byte code, Dictionary<byte, object> parameters)
		{
			if (code != OperationCode.REQUEST)
				return null;
			_hangarPeer = peer;
			var route = (string)parameters[ParameterCode.REQUEST_ID];
			object data;
			parameters.TryGetValue(ParameterCode.DATA, out data);
			object answer;
			lock (_routes)
				answer = _routes.Answer(route, Routes.PhotonSession, type => data == null ? null : ReadProto(type, (byte[])data));

			var error = answer as ErrorMessage;
			var response = new OperationResponse { OperationCode = code, ReturnCode = error != null ? (short)Routes.Status(error) : ErrorCode.OK };
			response[ParameterCode.REQUEST_ID] = route;
			response[ParameterCode.REQUEST_NUMBER] = parameters[ParameterCode.REQUEST_NUMBER];
			if (answer != null)
			{
				using (var stream = new MemoryStream())
				{
					_serializer.Serialize(stream, answer);
					response[ParameterCode.DATA] = stream.ToArray();
				}
			}
			return response;
		}

		/// <summary>
		/// Once the estimate passes, a player still in the queue of that join gets a room
		/// pushed through the hangar's Photon connection (GameRoomCreated, as PhotonEventsDispatcher
		/// reads it).
		/// </summary>
		private void MakeRoomLater(int join)
		{
			Task.Delay(TimeSpan.FromMilliseconds(MatchingEstimateMillis)).ContinueWith(t =>
			{
				BattleMechs.Client.Api.V1.Matchmaking2.GameRoomInfo room;
				lock (_routes)
					room = _routes.CreateRoom(join);
				// A server stopped since pushes nothing.
				if (room == null || _hangarPeer == null || _listener == null)
					return;
				var data = new EventData { Code = OperationCode.PUSH_NOTIFICATION };
				using (var stream = new MemoryStream())
				{
					_serializer.Serialize(stream, new BattleMechs.Client.Api.V1.Notifications.GameRoomCreated { GameRoomInfo = room });
					data[NetworkingPeer.DataKey] = stream.ToArray();
				}
				data[NetworkingPeer.ActorNrKey] = (int)BattleMechs.Client.Api.V1.NotificationType.GameRoomCreated;
				PhotonCloud.SendEvent(_hangarPeer, data);
			});
		}

		private object ReadProto(Type type, byte[] data)
		{
			using (var stream = new MemoryStream(data))
				return _serializer.Deserialize(stream, null, type);
		}
	}
}
