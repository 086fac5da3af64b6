using System;
using BattleMechs.Client.Message;
using Game.Core;

namespace BattleMechs.Client
{
	/// <summary>
	/// Client for the "mech" endpoints: the player's mechs. Each call returns the Holder for the
	/// request.
	/// </summary>
	public class MechResource : AbstractResource
	{
		public MechResource() : base("mech") {}

		/// <summary>
		/// One of the player's mechs as the server has it now ("mech/info/{id}").
		/// </summary>
		public Holder Info(string mechId, Action<MechMessage> onSuccess, ErrorCallback onError)
		{
			return DoGet("info", mechId, onSuccess, onError);
		}
	}
}
