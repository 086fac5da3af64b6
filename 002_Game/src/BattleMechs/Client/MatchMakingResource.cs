using System;
using BattleMechs.Client.Api.V1.MatchMaking;
using BattleMechs.Client.Message;
using Game.Core;

namespace BattleMechs.Client
{
	/// <summary>
	/// Matchmaking calls on the "matchmaking" folder: the session login HangarClient needs, and
	/// leaving matchmaking.
	/// </summary>
	public class MatchMakingResource : AbstractResource
	{
		public MatchMakingResource() : base("matchmaking")
		{
		}

		/// <summary>
		/// Opens a matchmaking session, or renews the given one.
		/// </summary>
		public Holder Login(long? sessionId, Action<LoginMatchMakingResponse> action, ErrorCallback onError)
		{
			object msg = sessionId.HasValue ? (object)new BeanWithLong(sessionId.Value) : new object();
			return DoPost("login", msg, action, onError);
		}

		public Holder Leave(Action action, ErrorCallback onError)
		{
			return DoSendRequest("leave", new object(), action, onError);
		}
	}
}
