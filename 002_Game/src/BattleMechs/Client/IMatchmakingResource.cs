using System;
using BattleMechs.Client.Api.V1.Matchmaking2;
using Game.Core;

namespace BattleMechs.Client
{
	/// <summary>
	/// The server's matchmaking queue as the hangar-based matchmaker uses it: join for a game
	/// mode, and leave.
	/// </summary>
	public interface IMatchmakingResource
	{
		Holder Join(GameMode gameMode, Action<JoinMatchmakingResponse> onSuccess, ErrorCallback onError);

		Holder Leave(Action onSuccess, ErrorCallback onError);
	}
}
