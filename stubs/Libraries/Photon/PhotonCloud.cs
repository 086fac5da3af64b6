// Stands in for the Photon cloud (name, master and game servers) in process; the game server stand-in answers the custom operations here.
using System;
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
	public static class PhotonCloud
	{
		/// <summary>
		/// Answers a custom operation (OpCustom) sent by a peer; a null answer sends nothing back.
		/// While unset, every custom operation is answered with
		/// ErrorCode.OperationNotAllowedInCurrentState.
		/// </summary>
		public static Func<PhotonPeer, byte, Dictionary<byte, object>, OperationResponse> OperationHandler;

		/// <summary>
		/// Sends an event to a connected peer; its listener gets it on a later Service call. For
		/// PhotonNetwork.OnEventCall, an event code under 200 with the content under
		/// NetworkingPeer.DataKey and the sender under NetworkingPeer.ActorNrKey.
		/// </summary>
		public static void SendEvent(PhotonPeer peer, EventData eventData)
		{
			peer.Receive(eventData);
		}
	}
}
