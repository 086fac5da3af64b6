using Game.Actor;
using Game.Common;
using UnityEngine;

namespace Game.Damage
{
	/// <summary>
	/// A part that shots can hit: what it is made of, and the HP (and damage over time) it sends
	/// the damage to.
	/// </summary>
	public class Hitable : MonoBehaviour, IHitable
	{
		[SerializeField]
		private HitType _hitType;

		private IDamageController _damageController;
		private IDOTController _dotController;

		public HitType hitType
		{
			get { return _hitType; }
		}

		/// <summary>
		/// Whose part this is: its damage controller's owner, or the actor on its root.
		/// </summary>
		public object owner
		{
			get
			{
				return damageController != null ? damageController.owner : Iface.FindIface<IActor>(transform.root.gameObject);
			}
		}

		/// <summary>
		/// Until set, the damage controller on this object or above it.
		/// </summary>
		public IDamageController damageController
		{
			get { return _damageController ?? (_damageController = GetComponentInParent<IDamageController>()); }
			set { _damageController = value; }
		}

		/// <summary>
		/// Until set, the damage-over-time controller on this object or above it.
		/// </summary>
		public IDOTController dotController
		{
			get { return _dotController ?? (_dotController = GetComponentInParent<IDOTController>()); }
			set { _dotController = value; }
		}
	}
}
