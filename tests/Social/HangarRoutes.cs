/*
 * Answers the hangar's Photon requests in process: the constructor starts SocialHangar and routes
 * every operation through PhotonCloud.OperationHandler into Answer. Answer reads the route name
 * from the request, counts it, optionally decodes the sent command, then wraps the configured
 * answer in a response carrying the same route and request number. Tests fill Answers and
 * CommandTypes before making the call and read Sent and Count afterwards. Dispose clears the
 * handler, disconnects, and runs two frames after disconnecting.
 */
using System.Collections.Generic;
using System.IO;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using Game.Network;
using ExitGames.Client.Photon;
using UnityEngine;

namespace Tests.Social
{
	/// <summary>
	/// Answers the hangar's routes as the server would (PhotonCloud.OperationHandler): each route
	/// with its answer from Answers (an ErrorMessage answer fails), counting the requests per route
	/// and keeping the command sent on each route named in CommandTypes.
	/// </summary>
	sealed class HangarRoutes : System.IDisposable
	{
		private readonly ProtoSerializer _serializer = new ProtoSerializer();
		public readonly Dictionary<string, object> Answers = new Dictionary<string, object>();
		public readonly Dictionary<string, int> Requests = new Dictionary<string, int>();
		public readonly Dictionary<string, System.Type> CommandTypes = new Dictionary<string, System.Type>();
		public readonly Dictionary<string, object> Sent = new Dictionary<string, object>();

		public HangarRoutes()
		{
			SocialHangar.Start();
			PhotonCloud.OperationHandler = (peer, code, parameters) => Answer(code, parameters);
		}

		public void Dispose()
		{
			PhotonCloud.OperationHandler = null;
			PhotonNetwork.Disconnect();
			EngineLoop.RunFrames(2);
		}

		public int Count(string route)
		{
			int count;
			// A route never requested counts as 0.
			return Requests.TryGetValue(route, out count) ? count : 0;
		}

		private OperationResponse Answer(byte code, Dictionary<byte, object> parameters)
		{
			// Operations other than REQUEST get no response.
			if (code != OperationCode.REQUEST)
				return null;
			var route = (string)parameters[ParameterCode.REQUEST_ID];
			// Counted before the answer lookup, so a request with no configured answer still shows
			// in Count.
			Requests[route] = Count(route) + 1;
			System.Type commandType;
			// The command is decoded only when the request carries DATA and its route is in
			// CommandTypes; Sent keeps just the last command per route.
			if (parameters.ContainsKey(ParameterCode.DATA) && CommandTypes.TryGetValue(route, out commandType))
			{
				using (var stream = new MemoryStream((byte[])parameters[ParameterCode.DATA]))
					Sent[route] = _serializer.Deserialize(stream, null, commandType);
			}
			object answer;
			// With no answer the request is left unanswered, and the caller keeps waiting.
			if (!Answers.TryGetValue(route, out answer))
				return null;
			// An ErrorMessage answer gets return code 500, any other answer ErrorCode.OK; either
			// way the answer is serialized into DATA, so an error carries its ResponseError.
			var response = new OperationResponse { OperationCode = code, ReturnCode = answer is ErrorMessage ? (short)500 : ErrorCode.OK };
			response[ParameterCode.REQUEST_ID] = route;
			// The request's own number is copied back, tying this response to the request that
			// asked.
			response[ParameterCode.REQUEST_NUMBER] = parameters[ParameterCode.REQUEST_NUMBER];
			using (var stream = new MemoryStream())
			{
				_serializer.Serialize(stream, answer);
				response[ParameterCode.DATA] = stream.ToArray();
			}
			return response;
		}
	}
}
