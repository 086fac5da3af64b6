using UnityEngine;

namespace Game
{
	/// <summary>
	/// A mech prefab's links to its parts; the components under it take them through UpdateBinds.
	/// </summary>
	public class MechBinds : MonoBehaviour
	{
		/// <summary>
		/// A component that takes its part links from the mech's binds.
		/// </summary>
		public interface IMechBindsDependant
		{
			void UpdateBinds(MechBinds binds);
		}

		/// <summary>
		/// The mech's root object (the one that holds its Mech).
		/// </summary>
		public Transform BaseRoot;

		/// <summary>
		/// The renderer of the mech's skinned body.
		/// </summary>
		public SkinnedMeshRenderer SkinnedMechRender;

		/// <summary>
		/// Where on the mech its rescue capsule is launched from (local to the mech).
		/// </summary>
		public Vector3 RescueCapsoleLaunchLocalPos;

		/// <summary>
		/// The mech's rescue capsule (a RescueCapsule).
		/// </summary>
		public GameObject RescueCapsulePrefab;

		/// <summary>
		/// The binds on the object or its nearest parent; null when there are none.
		/// </summary>
		public static MechBinds GetMechBinds(GameObject gameObject)
		{
			return gameObject != null ? gameObject.GetComponentInParent<MechBinds>() : null;
		}
	}
}
