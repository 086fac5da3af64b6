using System.Collections.Generic;
using System.IO;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Players;
using BattleMechs.Client.Message;
using ExitGames.Client.Photon;
using Game.Network;
using Tests.Offers;
using Xunit;

namespace Tests.Hangar
{
	/// <summary>
	/// Another player's profile is asked from the hangar by the route the route table names for
	/// GetPlayerInfoMultiStoreRequest, and its one profile comes back.
	/// </summary>
	[Collection("Network")]
	public class PlayerViewTests : System.IDisposable
	{
		private readonly ProtoSerializer _serializer = new ProtoSerializer();

		// The game started as example/ starts it: its network manager and hangar connection.
		private readonly MenuStart _start = new MenuStart();

		public void Dispose()
		{
			_start.Dispose();
		}

		[Fact]
		public void ProfileIsAskedByTheMultiStoreRoute()
		{
			string route = null;
			GetPlayerInfoMultiStoreRequest asked = null;
			// The server stand-in holds no other player: this answer stands in for theirs; the rest goes to it.
			var server = PhotonCloud.OperationHandler;
			PhotonCloud.OperationHandler = (peer, code, parameters) =>
			{
				if (code != OperationCode.REQUEST || (string)parameters[ParameterCode.REQUEST_ID] != BattleMechs.Client.Api.V1.Routing.Player.GetPlayerInfoMultiStore)
					return server(peer, code, parameters);
				route = (string)parameters[ParameterCode.REQUEST_ID];
				using (var stream = new MemoryStream((byte[])parameters[ParameterCode.DATA]))
					asked = (GetPlayerInfoMultiStoreRequest)_serializer.Deserialize(stream, null, typeof(GetPlayerInfoMultiStoreRequest));
				var answer = new ViewInfoResponse { profiles = new List<PlayerViewMessage> { new PlayerViewMessage { id = "p-2", name = "Wing", level = 12 } } };
				var response = new OperationResponse { OperationCode = code, ReturnCode = ErrorCode.OK };
				response[ParameterCode.REQUEST_ID] = parameters[ParameterCode.REQUEST_ID];
				response[ParameterCode.REQUEST_NUMBER] = parameters[ParameterCode.REQUEST_NUMBER];
				using (var stream = new MemoryStream())
				{
					_serializer.Serialize(stream, answer);
					response[ParameterCode.DATA] = stream.ToArray();
				}
				return response;
			};
			PlayerViewMessage profile = null;

			// The menu joins the hangar's room first; profiles are asked from there.
			_start.WaitFor(() => NetworkManager.instance.state == NetworkManager.State.Idle);
			RestApiClient.PlayerResource.GetPlayerInfoMutiStore("p-2", "GOOGLE", p => profile = p, null);
			_start.WaitFor(() => profile != null);

			Assert.Equal(BattleMechs.Client.Api.V1.Routing.Player.GetPlayerInfoMultiStore, route);
			Assert.Equal("p-2", asked.Players[0].Id);
			Assert.Equal("Wing", profile.name);
		}
	}
}
