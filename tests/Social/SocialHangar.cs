using Game.Core;
using Game.Network;
using UnityEngine;
using BattleMechs.Client;

namespace Tests.Social
{
	/// <summary>
	/// The running app (as the mail tests use it, its engine left as it is) with a hangar client
	/// whose network manager joins the stand-in's Photon cloud at 127.0.0.1
	/// (PhotonCloud.OperationHandler answers as the hangar).
	/// </summary>
	static class SocialHangar
	{
		public static void Start()
		{
			Tests.Core.GameApp.Running();
			// A fresh network manager each time: one a test before left joining or disconnecting
			// would refuse the new client's join.
			if (NetworkManager.instance != null)
				Object.DestroyImmediate(NetworkManager.instance.gameObject);
			var networkManager = new GameObject("NetworkManager").AddComponent<NetworkManager>();
			networkManager.masterServers = new[] { "127.0.0.1:5055" };
			networkManager.platform = "test";
			networkManager.Init();
			ApplicationContext.HangarClient = new HangarClient();
		}
	}
}
