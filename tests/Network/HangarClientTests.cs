/*
 * Tests HangarClient against a NetworkManager set up in the constructor and a fake hangar
 * installed per test as PhotonCloud.OperationHandler. The usual handler records each request's
 * parameters. It then either decodes the BeanWithInt payload and answers with a LaboratoryMessage
 * whose soft is twice the value, or serializes a given error object with a given return code. The
 * tests cover a plain answer, errors with known and unknown codes, requests queued while joining,
 * a timeout, a session-bound request that logs in over HTTP first, and a released request. Dispose
 * clears the handler, disconnects and runs two frames.
 */
using System.Collections.Generic;
using System.IO;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using ExitGames.Client.Photon;
using Game.Core;
using Game.Network;
using UnityEngine;
using Xunit;

namespace Tests.Network
{
	/// <summary>
	/// Hangar requests through HangarClient: it joins the hangar room (NetworkManager), sends the
	/// request as a Photon custom operation, and PhotonCloud.OperationHandler answers as the hangar.
	/// </summary>
	[Collection("Network")]
	public class HangarClientTests : System.IDisposable
	{
		private readonly ProtoSerializer _serializer = new ProtoSerializer();
		/// <summary>
		/// Every parameter dictionary the handler received, in order, so tests can count sends and
		/// read the request id.
		/// </summary>
		private readonly List<Dictionary<byte, object>> _sent = new List<Dictionary<byte, object>>();
		private LaboratoryMessage _answer;
		/// <summary>
		/// -1 means the error callback has not run; tests wait for a value of 0 or more.
		/// </summary>
		private int _status = -1;
		private ResponseError _code;

		public HangarClientTests()
		{
			EngineLoop.Reset();
			var networkManager = new GameObject("NetworkManager").AddComponent<NetworkManager>();
			networkManager.masterServers = new[] { "127.0.0.1:5055" };
			networkManager.platform = "test";
			networkManager.Init();
		}

		public void Dispose()
		{
			PhotonCloud.OperationHandler = null;
			PhotonNetwork.Disconnect();
			EngineLoop.RunFrames(2);
		}

		private byte[] Serialize(object message)
		{
			using (var stream = new MemoryStream())
			{
				_serializer.Serialize(stream, message);
				return stream.ToArray();
			}
		}

		private object Deserialize(byte[] data, System.Type type)
		{
			using (var stream = new MemoryStream(data))
				return _serializer.Deserialize(stream, null, type);
		}

		/// <summary>
		/// The hangar: a lab whose soft is twice the number asked, or the given error.
		/// </summary>
		private OperationResponse Hangar(byte code, Dictionary<byte, object> parameters, short returnCode, object data)
		{
			if (code != OperationCode.REQUEST)
				return null;
			_sent.Add(parameters);
			if (data == null)
				data = new LaboratoryMessage { soft = 2 * ((BeanWithInt)Deserialize((byte[])parameters[ParameterCode.DATA], typeof(BeanWithInt))).value };
			// The return code is passed through as given: ErrorCode.OK for answers, 500 for the
			// error tests.
			var response = new OperationResponse { OperationCode = code, ReturnCode = returnCode };
			response[ParameterCode.REQUEST_ID] = parameters[ParameterCode.REQUEST_ID];
			response[ParameterCode.REQUEST_NUMBER] = parameters[ParameterCode.REQUEST_NUMBER];
			response[ParameterCode.DATA] = Serialize(data);
			return response;
		}

		private RequestHolder Request(HangarClient client)
		{
			// The request path "lab/get" becomes the REQUEST_ID, and the value 21 makes an OK
			// answer carry soft 42.
			return client.Request<LaboratoryMessage>("lab/get", new BeanWithInt(21), answer => _answer = answer,
				(status, code, error) =>
				{
					_status = status;
					_code = code;
				});
		}

		[Fact]
		public void RequestGoesThroughPhotonAndTheTypedAnswerComesBack()
		{
			PhotonCloud.OperationHandler = (peer, code, parameters) => Hangar(code, parameters, ErrorCode.OK, null);
			var client = new HangarClient();

			Request(client);
			EngineLoop.RunUntil(() => _answer != null, 100);

			Assert.Equal(42, _answer.soft);
			// The request path is sent as the REQUEST_ID parameter.
			Assert.Equal("lab/get", _sent[0][ParameterCode.REQUEST_ID]);
			Assert.True(client.Connected);
			Assert.StartsWith("hangar_test_", PhotonNetwork.room.name);
		}

		[Fact]
		public void ErrorAnswerComesWithItsCode()
		{
			PhotonCloud.OperationHandler = (peer, code, parameters) => Hangar(code, parameters, 500, new ErrorMessage(ResponseError.NOT_FOUND));

			Request(new HangarClient());
			EngineLoop.RunUntil(() => _status >= 0, 100);

			Assert.Null(_answer);
			Assert.Equal(500, _status);
			Assert.Equal(ResponseError.NOT_FOUND, _code);
		}

		[Fact]
		public void ErrorAnswerWithAnUnknownCodeStillReachesTheCaller()
		{
			PhotonCloud.OperationHandler = (peer, code, parameters) => Hangar(code, parameters, 500, new ErrorMessage { code = "NEW_SERVER_CODE" });

			Request(new HangarClient());
			EngineLoop.RunUntil(() => _status >= 0, 100);

			Assert.Equal(500, _status);
			// A code the client does not recognise still reaches the error callback, mapped to
			// ResponseError.UNKNOWN.
			Assert.Equal(ResponseError.UNKNOWN, _code);
		}

		[Fact]
		public void RequestMadeWhileJoiningWaitsForTheJoin()
		{
			PhotonCloud.OperationHandler = (peer, code, parameters) => Hangar(code, parameters, ErrorCode.OK, null);
			var client = new HangarClient();
			LaboratoryMessage second = null;

			Request(client);
			// The second request is made right after the first, before any frame runs; both are
			// answered and the error callback never runs, so _status stays -1.
			client.Request<LaboratoryMessage>("lab/get", new BeanWithInt(5), answer => second = answer, (status, code, error) => _status = status);
			EngineLoop.RunUntil(() => _answer != null && second != null, 100);

			Assert.Equal(-1, _status);
			Assert.Equal(42, _answer.soft);
			Assert.Equal(10, second.soft);
		}

		[Fact]
		public void UnansweredRequestTimesOutWith408()
		{
			PhotonCloud.OperationHandler = (peer, code, parameters) =>
			{
				_sent.Add(parameters);
				return null;
			};

			Request(new HangarClient());
			// The frame cap equals 20 seconds at EngineLoop.FrameTime; the handler never answers,
			// so the request is sent exactly once and ends with status 408.
			EngineLoop.RunUntil(() => _status >= 0, (int)(20f / EngineLoop.FrameTime));

			Assert.Single(_sent);
			Assert.Equal(408, _status);
		}

		[Fact]
		public void SessionBoundRequestLogsIntoMatchmakingOverHttpFirst()
		{
			PhotonCloud.OperationHandler = (peer, code, parameters) => Hangar(code, parameters, ErrorCode.OK, null);
			ApplicationContext.Manager = new Tasks.Manager();
			new GameObject("Client").AddComponent<Client>();
			using (var server = new LoopbackServer())
			{
				// A loopback HTTP server answers the matchmaking login with session id 7, and
				// API_URL is pointed at it.
				server.Text = "<loginMatchMakingResponse><MatchMakingSessionId>7</MatchMakingSessionId></loginMatchMakingResponse>";
				RestApiClient.API_URL = server.Url;

				// The trailing true makes the request session-bound, and the error callback is
				// null.
				new HangarClient().Request<LaboratoryMessage>("lab/get", new BeanWithInt(4), answer => _answer = answer, null, true);
				var watch = System.Diagnostics.Stopwatch.StartNew();
				// A real HTTP exchange needs wall-clock time, so frames are run with short sleeps
				// for up to five seconds rather than for a fixed frame count.
				while (_answer == null && watch.ElapsedMilliseconds < 5000)
				{
					EngineLoop.RunFrame();
					System.Threading.Thread.Sleep(2);
				}

				// The first HTTP request was the matchmaking login POST, and the hangar answer for
				// 4 came afterwards as 8.
				Assert.StartsWith("POST /api/matchmaking/login", server.Requests[0]);
				Assert.Equal(8, _answer.soft);
			}
		}

		[Fact]
		public void ReleasedRequestIsNeverSent()
		{
			PhotonCloud.OperationHandler = (peer, code, parameters) => Hangar(code, parameters, ErrorCode.OK, null);

			var client = new HangarClient();
			var holder = Request(client);
			// The holder is released before the client has connected; frames run until it connects
			// and five more, and nothing is ever sent and no callback runs.
			Holder.SafeRelease(ref holder);
			EngineLoop.RunUntil(() => client.Connected, 100);
			EngineLoop.RunFrames(5);

			Assert.Empty(_sent);
			Assert.Null(_answer);
			Assert.Equal(-1, _status);
		}
	}
}
