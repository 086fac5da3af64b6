using Game.ActorTools;
using Game.Common;
using Game.Equipment;
using Game.Resource;
using Game.Skin;
using UnityEngine;

/// <summary>
/// The actor behaviour of a mech: a combat actor (in a team, aimed at) that knows which garage mech it is and how many
/// equipment slots it has.
/// </summary>
public class Mech : BaseCombatActor, IActorResource, Game.Actor.IPhysical, IHas<IEquipmentSlotCollection>
{
	[SerializeField]
	private string _id;

	/// <summary>
	/// The mount points of its equipment and module slots.
	/// </summary>
	[SerializeField]
	private MechEquipmentSlotCollection.Config _slots;

	private IEquipmentSlotCollection _slotCollection;

	private string _skinId;

	/// <summary>
	/// The mech type this actor was made as.
	/// </summary>
	public string id
	{
		get { return _id; }
	}

	/// <summary>
	/// The id of the player's garage mech this actor was made from.
	/// </summary>
	public string inventoryId { get; set; }

	/// <summary>
	/// The full id of the skin the mech wears (see AbstractFullInfo.FullSkinId); an id without a
	/// skin leaves the current one on.
	/// </summary>
	public string skinId
	{
		get { return _skinId; }
		set
		{
			var material = GetSkin(value);
			if (material == null)
			{
				return;
			}
			_skinId = value;
			foreach (var skinnedRenderer in GetComponentsInChildren<SkinnedMeshRenderer>(true))
			{
				skinnedRenderer.sharedMaterial = material;
			}
		}
	}

	/// <summary>
	/// The speed its info (IMechInfo on its object) gives; 0 without one.
	/// </summary>
	public float AverageSpeed
	{
		get
		{
			var info = GetComponent(typeof(GameUI.IMechInfo)) as GameUI.IMechInfo;
			return info != null ? info.GetAverageSpeed() : 0f;
		}
	}

	/// <summary>
	/// The body's rigidbody, on the mech's own object.
	/// </summary>
	public Rigidbody rigidbody
	{
		get { return GetComponent<Rigidbody>(); }
	}

	/// <summary>
	/// Its slots, made on first use from its mount points; null for a mech without them.
	/// </summary>
	IEquipmentSlotCollection IHas<IEquipmentSlotCollection>.iface
	{
		get
		{
			if (_slotCollection == null && _slots != null && _slots.equipmentMountPoints != null && _slots.moduleMountPoints != null)
			{
				_slotCollection = new MechEquipmentSlotCollection(null, _slots) { actor = this };
			}
			return _slotCollection;
		}
	}

	/// <summary>
	/// 0 for a mech without a slot collection.
	/// </summary>
	public int SlotsCount
	{
		get
		{
			var slots = Iface.FindIface<IEquipmentSlotCollection>(this);
			return slots != null ? slots.count : 0;
		}
	}

	/// <summary>
	/// The material of a skin by its full id; null for an empty or unknown id, or when no skin
	/// provider is loaded.
	/// </summary>
	public static Material GetSkin(string skinId)
	{
		var skins = ResourceProvider<ISkin>.instance;
		if (string.IsNullOrEmpty(skinId) || skins == null)
		{
			return null;
		}
		var skin = skins.Make(skinId);
		return skin != null ? skin.material : null;
	}
}
