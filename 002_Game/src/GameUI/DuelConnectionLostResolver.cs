using System;
using Game.Core;

namespace GameUI
{
	/// <summary>
	/// The duel screens' ConnectionLostResolver: rejoining reloads the player's duel.
	/// </summary>
	public class DuelConnectionLostResolver : ConnectionLostResolver
	{
		protected override Holder Rejoin(Action onSuccess, Action onFail)
		{
			if (!DuelManager.HasValidDuel)
			{
				onFail();
				return null;
			}
			return PlayerContext.DuelManager.Refresh(onSuccess, (status, code, message) => onFail());
		}
	}
}
