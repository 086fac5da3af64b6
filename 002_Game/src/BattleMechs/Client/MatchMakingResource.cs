using System;
using BattleMechs.Client.Api.V1.MatchMaking;
using BattleMechs.Client.Api.V1.Matchmaking2;
using BattleMechs.Client.Message;
using Game.Core;

namespace BattleMechs.Client
{
	/// <summary>
	/// Matchmaking calls on the "matchmaking" folder: the session login HangarClient needs, and
	/// joining and leaving the queue.
	/// </summary>
	public class MatchMakingResource : AbstractResource, IMatchmakingResource
	{
		public MatchMakingResource() : base("matchmaking")
		{
		}

		/// <summary>
		/// Opens a matchmaking session, or renews the given one.
		/// </summary>
		public Holder Login(long? sessionId, Action<LoginMatchMakingResponse> action, ErrorCallback onError)
		{
			object msg = sessionId.HasValue ? new BeanWithLong(sessionId.Value) : new object();
			return DoPost("login", msg, action, onError);
		}

		/// <summary>
		/// Queues the player for a match of the mode (named in the route: the request carries
		/// nothing); the answer may hold the server's estimate of the wait.
		/// </summary>
		public Holder Join(GameMode gameMode, Action<JoinMatchmakingResponse> onSuccess, ErrorCallback onError)
		{
			return DoPost("join/" + gameMode, new JoinMatchmakingRequest(), onSuccess, onError);
		}

		public Holder Leave(Action action, ErrorCallback onError)
		{
			return DoSendRequest("leave", new object(), action, onError);
		}
	}
}
