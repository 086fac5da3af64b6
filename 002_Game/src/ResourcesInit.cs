/*
 * Scene bootstrap that sets up networking and registers a bots provider on start.
 */
using BuildSettings;
using Game.Core;
using Game.Network;
using UnityEngine;

// ReSharper disable once CheckNamespace
public class ResourcesInit : MonoBehaviour
{
    [SerializeField]
    private Object _actorProviderObject;

    [SerializeField]
    private Object _actorConfigProviderObject;

    [SerializeField]
    private Object _hangarEquipProviderObject;

    [SerializeField]
    private Object _hangarMechsProviderObject;

    [SerializeField]
    private Object _equipmentProviderObject;

    [SerializeField]
    private Object _equipmentConfigProviderObject;

    [SerializeField]
    private Object _botsProviderObject;

    [SerializeField]
    private NetworkManager _networkManager;

    [SerializeField]
    private Object _skinProviderObject;

    void Start()
    {
        // The serialized NetworkManager is initialised and given the client platform from the
        // current build config only when no instance exists yet. Init runs before the platform is
        // assigned.
        if (NetworkManager.instance == null)
        {
            _networkManager.Init();
            _networkManager.platform = BuildInfo.CurrentConfig.ClientNetworkPlatform;
        }

        // The bots provider is handed to App.Instance.Resolve only when one is assigned in the
        // inspector.
        if (_botsProviderObject != null)
        {
            App.Instance.Resolve(_botsProviderObject);
        }
    }
}
