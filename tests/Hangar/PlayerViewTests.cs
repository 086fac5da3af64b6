using System.Collections.Generic;
using System.IO;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Players;
using BattleMechs.Client.Message;
using ExitGames.Client.Photon;
using Game.Core;
using Game.Network;
using UnityEngine;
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

		public PlayerViewTests()
		{
			EngineLoop.Reset();
			var networkManager = new GameObject("NetworkManager").AddComponent<NetworkManager>();
			networkManager.masterServers = new[] { "127.0.0.1:5055" };
			networkManager.platform = "test";
			networkManager.Init();
			ApplicationContext.HangarClient = new HangarClient();
		}

		public void Dispose()
		{
			PhotonCloud.OperationHandler = null;
			PhotonNetwork.Disconnect();
			EngineLoop.RunFrames(2);
		}

		[Fact]
		public void ProfileIsAskedByTheMultiStoreRoute()
		{
			string route = null;
			GetPlayerInfoMultiStoreRequest asked = null;
			PhotonCloud.OperationHandler = (peer, code, parameters) =>
			{
				if (code != OperationCode.REQUEST)
					return null;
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

			RestApiClient.PlayerResource.GetPlayerInfoMutiStore("p-2", "GOOGLE", p => profile = p, null);
			EngineLoop.RunUntil(() => profile != null, 100);

			Assert.Equal(BattleMechs.Client.Api.V1.Routing.Player.GetPlayerInfoMultiStore, route);
			Assert.Equal("p-2", asked.Players[0].Id);
			Assert.Equal("Wing", profile.name);
		}
	}
}
