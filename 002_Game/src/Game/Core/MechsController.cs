using System;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using UnityEngine;

namespace Game.Core
{
	/// <summary>
	/// The menu's mechs (MenuContext.Mechs): keeps the player's mechs in step with the server.
	/// </summary>
	public class MechsController : Service
	{
		/// <summary>
		/// Reads the mech again from the server into the garage, which posts ItemUpdatedMessage;
		/// onSuccess then gets the fresh mech. An empty id (no mech) asks nothing.
		/// </summary>
		public void UpdateMech(string mechId, Action<MechFullInfo> onSuccess = null)
		{
			if (string.IsNullOrEmpty(mechId))
			{
				return;
			}

			Player.garage.UpdateMechInfo(mechId, onSuccess, OnUpdateFailed);
		}

		private void OnUpdateFailed(int status, ResponseError code, ErrorMessage message)
		{
			Debug.LogError("[MechsController] mech update failed: " + status + " " + code);
		}
	}
}
