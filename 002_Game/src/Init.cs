/*
 * Runs one-time setup on the first Awake only, guarded by a static flag. It publishes the RPC
 * method names as a Photon player custom property and loads the specular ramp texture as a global
 * shader texture. It also initializes the Zendesk SDK.
 */
using Game.Network;
using ExitGames.Client.Photon;

using UnityEngine;
using BattleMechs.Client.Parameters;

public class Init : MonoBehaviour {
    private static Texture2D specRampTex;

    private static bool _inited = false;

    private void Awake() {
        if (_inited) {
            return;
        }
        _inited = true;

        Hashtable properties = new Hashtable();
        properties.Add(PlayerCustomProperties.RpcBinding, RPCDispatcher.RpcMethodNames);

        PhotonNetwork.SetPlayerCustomProperties(properties);

        specRampTex = (Texture2D) Resources.Load("Internal/SpecRamp", typeof(Texture2D));
        Shader.SetGlobalTexture("_SpecularRamp", specRampTex);
        ZendeskSDK.ZDKConfig.Instance.InitializeWithAppId("YOUR_ZENDESK_APP_ID", "https://helpdesk.example", "YOUR_ZENDESK_CLIENT_ID");
    }
}
