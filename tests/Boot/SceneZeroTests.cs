using System.Reflection;
using BattleMechs.Client.Parameters;
using Game.Network;
using UnityEngine;
using Xunit;

namespace Tests.Boot
{
	/// <summary>
	/// Scene 0's objects: Init publishes the client's RPC names on the local Photon player, and
	/// ResourcesInit sets up its network manager for the build's platform.
	/// </summary>
	public class SceneZeroTests
	{
		[Fact]
		public void InitPublishesTheRpcBindingOnTheLocalPlayer()
		{
			EngineLoop.Reset();

			new GameObject("Init").AddComponent<Init>();

			Assert.Same(RPCDispatcher.RpcMethodNames, PhotonNetwork.player.customProperties[PlayerCustomProperties.RpcBinding]);
		}

		[Fact]
		public void ResourcesInitSetsUpTheNetworkManagerForTheBuildsPlatform()
		{
			EngineLoop.Reset();
			var networkManager = new GameObject("NetworkManager").AddComponent<NetworkManager>();
			var go = new GameObject("ResourcesInit");
			go.SetActive(false);
			var resourcesInit = go.AddComponent<ResourcesInit>();
			typeof(ResourcesInit).GetField("_networkManager", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(resourcesInit, networkManager);
			go.SetActive(true);

			EngineLoop.RunFrame();

			Assert.Same(networkManager, NetworkManager.instance);
			Assert.Equal("android", networkManager.platform);
		}
	}
}
