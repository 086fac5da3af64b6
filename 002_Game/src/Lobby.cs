/*
 * Lobby controller for choosing an actor and moving on to equipment. Start subscribes touch
 * handlers on every actor selection and preselects the last one. Taps then switch the glowing
 * selection and the selected id. StartEquipment keeps the lobby alive across scene loads and loads
 * the equipment scene. That scene's callback builds the selected actor and makes it
 * PlayerActor.instance. SaveEquipment snapshots the player actor's mounted equipment ids, then
 * re-mounts them on each new non-null player actor through InstanceChangedEvent.
 */
using UnityEngine;
using System;

using Game.Core;
using Game.Resource;
using Game.Actor;
using Game.ActorTools;
using Game.Equipment;
using Game.Common;
using Game.UI;
using Game.Utils;
using Game.Network;

public class Lobby : MonoBehaviour
{
    /// <summary>
    /// Set at the end of Start. Cleared in OnDestroy only if it still points to this lobby.
    /// </summary>
    public static Lobby instance
    { get; private set; }

    void Start()
    {
        Rand.InitSharedInstance();

        if (NetworkManager.instance == null)
        {
            networkManager.Init();
        }

        var touchDispatcher = TouchDispatcher.instance;        

        int i = 0;
        int n = actorSelections.Length;

        // Runs at least once before checking bounds, so actorSelections needs at least one entry.
        // With three entries it subscribes to entries 0, 1 and 2, then lights and selects entry 2.
        for (; ; )
        {
            var actorSelection = actorSelections[i];
            touchDispatcher.Subscribe(actorSelection.gameObject, touchEnded: ActorSelectionTouchEnded);

            int j = i + 1;
            if (j == n)
            {
                actorSelection.GetComponent<ParticleSystem>().Play();
                _selectedActorId = actorSelection.actorId; // Выбран последний ActorSelection
                break;
            }

            i = j;
        }

        instance = this;
    }

    void OnLevelWasLoaded()
    {
        // A lobby kept alive by StartEquipment destroys itself when the Lobby scene is loaded
        // again.
        if (Application.loadedLevelName == "Lobby" && _isUndestroyableOnLoad)
        {
            Destroy(gameObject);
        }
    }

    void OnDestroy()
    {
        _selectedActorId = null;
        // The event is static and would otherwise keep calling into this destroyed lobby.
        PlayerActor.InstanceChangedEvent -= EquipPlayerActor;
       
        _equipmentIds = null;
        _systemIds = null;

        if (object.ReferenceEquals(instance, this))
        {
            instance = null;
        }
    }

    void ActorSelectionTouchEnded(Vector2 screenPos, TouchDispatcher.Touch touch, bool isReleasedOnObject)
    {
        if (isReleasedOnObject)
        {
            // The handler is subscribed only on ActorSelection objects, so the touched object
            // carries this component.
            var actorSelection = touch.gameObject.GetComponent<ActorSelection>();

            for (int i = 0, n = actorSelections.Length; i < n; i++)
            {
                var item = actorSelections[i];

                // Все, кроме выбранного, прекращают сиять.
                if (!object.ReferenceEquals(item, actorSelection))
                {
                    item.GetComponent<ParticleSystem>().Stop();
                }
            }

            actorSelection.GetComponent<ParticleSystem>().Play();
            _selectedActorId = actorSelection.actorId;
        }
    }

    #region Enrtypoint
    public void StartEquipment()
    {
        // Only the first call makes the lobby persistent and drops the touch handlers. Later calls
        // skip straight to loading the scene.
        if (_isUndestroyableOnLoad == false)
        {
            _isUndestroyableOnLoad = true;
            DontDestroyOnLoad(this);

            // Отписываем лобби от ActorSelection.TouchEnded
            var touchDispatcher = TouchDispatcher.instance;

            for (int i = 0, n = actorSelections.Length; i < n; i++)
            {
                touchDispatcher.Unsubscribe(actorSelections[i].gameObject, touchEnded: ActorSelectionTouchEnded);
            }
        }

        // EquipmentSceneLoaded runs as the load callback to create the chosen actor.
        ApplicationContext.LevelController.LoadScene(equipmentSceneName, -1, EquipmentSceneLoaded, "lobby");
    }
    #endregion

    // Подписывается на PlayerActor.InstanceChangedEvent
    public void SaveEquipment()
    {
        // The snapshot is taken once. It happens only while both arrays are null and a player
        // actor exists. _systemIds is never filled here.
        if (PlayerActor.instance != null && _equipmentIds == null && _systemIds == null)
        {
            // Сохраняем оборудование
            var slots = Iface.FindIface<IEquipmentSlotCollection>(PlayerActor.instance);
            if (slots != null)
            {
                int n = slots.count;

                // The array has one entry per slot. Empty slots leave null entries, which
                // EquipActor skips.
                _equipmentIds = new string[n];
                for (int i = 0; i < n; i++)
                {
                    var slot = slots[i];

                    var equipment = slot.equipment;
                    if (equipment != null)
                    {
                        _equipmentIds[i] = equipment.id;
                    }
                }
            }

            // It subscribes only if a snapshot was made. If the actor has no slot collection, both
            // arrays stay null and nothing is re-equipped.
            if (_equipmentIds != null || _systemIds != null)
            {
                PlayerActor.InstanceChangedEvent += EquipPlayerActor; // Переоснащаем при достижении главного корабля 
            }
        }
    }

    void EquipmentSceneLoaded()
    {
        var resource = ResourceProvider<IActorResource>.instance;
        // The actor is made from the id chosen in the lobby, which defaults to the last selection.
        var actor = resource.Make(_selectedActorId);

        var actorTransform = actor.root;
        actorTransform.localPosition = Vector3.zero;
        actorTransform.localRotation = Quaternion.identity;

        // При создании этого актора, он становится главным и позиционируется равным за 0, 0, 0 в игровом пространстве
        PlayerActor.instance = actor;
    }

    void EquipActor(IActor actor)
    {
        var slots = Iface.FindIface<IEquipmentSlotCollection>(actor);
        if (slots != null)
        {
            var equipmentProvider = equipmentProviderObject as IResourceProvider<IEquipment>;

            // Only slots present in both are filled. For example, 4 slots and 3 saved ids fill
            // slots 0 to 2.
            int m = Math.Min(slots.count, _equipmentIds.Length);

            for (int i = 0; i < m; i++)
            {
                string equipmentId = _equipmentIds[i];
                if (!string.IsNullOrEmpty(equipmentId))
                {
                    var slot = slots[i];
                    // Mount returns the equipment it replaced, and that equipment's game object is
                    // destroyed.
                    IEquipment oldEquipment = slot.Mount(equipmentProvider.Make(equipmentId));

                    if (oldEquipment != null)
                    {
                        var root = oldEquipment.root;
                        if (root != null)
                        {
                            Destroy(root.gameObject);
                        }
                    }
                }
            }
        }
    }

    void EquipPlayerActor(IActor actor)
    {
        // The event can deliver a null actor, and that case is ignored.
        if (actor != null)
        {
            EquipActor(actor);
        }
    }



    public UnityEngine.Object actorProviderObject = null;
    public UnityEngine.Object equipmentProviderObject = null;
    public UnityEngine.Object systemProviderObject = null;

    public NetworkManager networkManager = null;

    public ActorSelection[] actorSelections = null;

    public string equipmentSceneName = null;
    

    /// <summary>
    /// Selected actor id, set in Start and on each tap, and read when the equipment scene loads.
    /// </summary>
    string _selectedActorId = null;
    string[] _equipmentIds = null;
    string[] _systemIds = null;

    /// <summary>
    /// True once StartEquipment has called DontDestroyOnLoad. OnLevelWasLoaded uses it to decide
    /// self-destruction.
    /// </summary>
    bool _isUndestroyableOnLoad = false;
}
