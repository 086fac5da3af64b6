/// <summary>
/// Включает/выключает модули для конкретных серверных опций
/// </summary>
public class ServerFeaturesAdapter : UnityEngine.MonoBehaviour
{
    [UnityEngine.SerializeField]
    private ServerFeatures _feature;
    [UnityEngine.SerializeField]
    private UnityEngine.MonoBehaviour[] _monoBehaviours;
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject[] _gameObjects;

    /// <summary>
    /// Without a match instance nothing is toggled, so components and objects keep their authored
    /// state. The selected feature's flag on the match decides whether they are enabled.
    /// </summary>
    private void Awake()
    {
        var match = Game.Match.Match.instance;
        if (match == null)
        {
            return;
        }

        switch (_feature)
        {
            case ServerFeatures.DamageFromPhysicalWeaponModificator:
                Set(match.DamageFromPhysicalWeaponModificator);
                break;
        }
    }

    /// <summary>
    /// Applies the same flag to every listed component and object; both arrays must be assigned and
    /// hold no null entries.
    /// </summary>
    private void Set(bool enable)
    {
        for (int i = 0; i < _monoBehaviours.Length; i++)
        {
            _monoBehaviours[i].enabled = enable;
        }
        for (int i = 0; i < _gameObjects.Length; i++)
        {
            _gameObjects[i].SetActive(enable);
        }
    }
    private enum ServerFeatures
    {
        DamageFromPhysicalWeaponModificator
    }
}

/// <summary>
/// Wraps a bitmask of server features read from room custom properties.
/// </summary>
public class ServerFeaturesState
{
    private readonly long _flags;

    public ServerFeaturesState(long flags)
    {
        _flags = flags;
    }

    /// <summary>
    /// A null room, null properties or a missing "ServerFeatures" key all yield a mask of 0. The
    /// stored value is unboxed straight to long, so it must be stored as a long.
    /// </summary>
    public static ServerFeaturesState LoadFromRoomProperties(Room room)
    {
        if (room == null)
        {
            return new ServerFeaturesState(0);
        }

        var props = room.customProperties;
        if (props == null)
        {
            return new ServerFeaturesState(0);
        }
        if (props.ContainsKey("ServerFeatures") == false)
        {
            return new ServerFeaturesState(0);
        }
        var flags = (long)props["ServerFeatures"];
        return new ServerFeaturesState(flags);
    }

    /// <summary>
    /// The inverse of IsServerControls, so a multi-bit feature with only some of its bits set
    /// counts as master-client controlled.
    /// </summary>
    public bool IsMasterClientControls(long feature)
    {
        return !IsServerControls(feature);
    }

    public bool IsServerControls(long feature)
    {
        // True only when every bit of feature is set. Flags 0b0110 with feature 0b0010 give true,
        // and with feature 0b0011 give false. A feature of 0 always yields true.
        return (_flags & feature) == feature;
    }

    public bool HasFeature(long feature)
    {
        // True when at least one bit overlaps. Flags 0b0110 with feature 0b0011 give true here,
        // while IsServerControls gives false; a feature of 0 gives false.
        return (_flags & feature) > 0;
    }
}
