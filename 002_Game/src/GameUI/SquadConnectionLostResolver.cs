using System;
using Game.Core;

namespace GameUI
{
	/// <summary>
	/// The connection watch of a screen that waits on the player's squad (the post-combat rejoin):
	/// rejoining asks the server for the squad after the battle.
	/// </summary>
	public class SquadConnectionLostResolver : ConnectionLostResolver
	{
		protected override Holder Rejoin(Action onSuccess, Action onFail)
		{
			return PlayerContext.SquadManager.RejoinAfterBattle(onSuccess, (status, code, message) => onFail());
		}
	}
}
