/*
 * Represents a mech shown in the hangar. It caches its transform and GameObject and, in Awake,
 * builds an equipment slot collection that is bound to no actor. It also holds a serialized id,
 * skin id, garage offset and 3D capture setup. The SkinId setter looks up the new skin through
 * Mech.GetSkin and swaps the shared material on every child SkinnedMeshRenderer. GetPrefabObject
 * and Make let a resource provider load the prefab and clone it.
 */
using UnityEngine;
using System;
using Game;
using Game.Actor;
using Game.Common;
using Game.Equipment;
using Game.Resource;
using Game.Skin;
using GameUI;

[AddComponentMenu("Game/Mech/HangarMech")]
public class HangarMech : 
    MonoBehaviour,
    IHas<IEquipmentSlotCollection>,
    ICapture3DView,
    IRenderable,
    ISkinnable,
    IHangarMech
{
    private Transform                   _transform;                     //кэшированный Transform
    private GameObject                  _gameObject;                    //кэшированный GameObject
    private IEquipmentSlotCollection    _equipmentSlotCollection;       //коллекция слотов оборудования

    /// <summary> Настройки захвата 3д вида меха </summary>
    [SerializeField]
    private CaptureSetup                _mechCaptureSetup;

    /// <summary> Идентификатор меха </summary>
    [SerializeField]
    private string                      _id;
    
    public string id { get { return _id; } }

    /// <summary> Идентификатор скина меха </summary>
    [SerializeField]
    private string                      _skinId;

    /// <summary> Смещение меха в слоте гаража </summary>
    [SerializeField]
    float                               _garageSlotOffset;

    /// <summary> Смещение меха в слоте гаража </summary>
    public float GarageSlotOffset { get { return _garageSlotOffset; } }


    /// <summary> трансформ робота </summary>
    public Transform root { get { return _transform; } }
    
    /// <summary> игровой объект робота </summary>
    public GameObject Gameobject { get { return _gameObject; } }

    /// <summary> коллекция слотов оборудования </summary>
    IEquipmentSlotCollection IHas<IEquipmentSlotCollection>.iface 
    { 
        // Null before Awake and after OnDestroy.
        get { return _equipmentSlotCollection; } 
    }

    /// <summary> скинированные рендереры меха </summary>
    public SkinnedMeshRenderer[] SkinnedMeshRenderers { get { return this.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(); } }

    /// <summary> Аккссессор для skinId </summary>
    public string SkinId
    {
        get { return _skinId; }
        set
        {
            // Ignores an empty id, the current id, and the case where no ISkin provider exists
            // yet.
            if( string.IsNullOrEmpty( value ) || _skinId.Equals( value ) || ResourceProvider<ISkin>.instance == null )
                return;

            Material tmp = Mech.GetSkin( value  );
            // _skinId changes only after a material is found, so a failed lookup keeps the old
            // skin.
            if( tmp == null ) 
                return;

            _skinId = value;

            SkinnedMeshRenderer[] skinnedMeshRenderers = SkinnedMeshRenderers;
            // Assigning sharedMaterial changes the material reference without creating
            // per-renderer copies; it is assigned only where it differs.
            for( int i = 0; i < skinnedMeshRenderers.Length; i++ )
                if( !skinnedMeshRenderers[i].sharedMaterial.Equals( tmp ) )
                    skinnedMeshRenderers[ i ].sharedMaterial = tmp;
        }   
    }

    /// <summary>
    /// Still passed as the second config to MechEquipmentSlotCollection in
    /// InitEquipmentSlotCollection.
    /// </summary>
    [Obsolete]
    [SerializeField]
    protected MechEquipmentSlotCollection.Config mechEquipmentSlotCollectionConfig;

    #region ILoadableResource
    /// <summary>
    /// Получить игровой объект префаба
    /// </summary>
    public UnityEngine.Object GetPrefabObject() {
        return this.gameObject;
    }

    /// <summary>
    /// Создать ресурс
    /// </summary>
    public IResource Make() {
        // Clones the whole GameObject; the clone runs its own Awake and builds its own slot
        // collection.
        return GameObject.Instantiate(this) as HangarMech;
    }
    #endregion

    #region Unity
    private void Awake()
    {
        _equipmentSlotCollection = InitEquipmentSlotCollection();
        _gameObject              = gameObject;
        _transform               = transform;
    }
    private void OnDestroy()
    {
        _equipmentSlotCollection = null;
    }
    #endregion //Unity

    public CaptureSetup Get3DCaptureSetup()
    {
        return _mechCaptureSetup;
    }

    public void Set3DCaptureSetup( CaptureSetup original )
    {
        _mechCaptureSetup = original;
    }

    private IEquipmentSlotCollection InitEquipmentSlotCollection()
    {
        var mechPorts                         = GetComponent<MechPorts>();
        // Without a MechPorts component the ports config is null, and only the obsolete serialized
        // config is passed.
        MechEquipmentSlotCollection.Config sc = mechPorts != null ? mechPorts.ports : null;
        // actor is set to null, so the collection is bound to no actor.
        return new MechEquipmentSlotCollection(sc, mechEquipmentSlotCollectionConfig) { actor = null };
    }
}
