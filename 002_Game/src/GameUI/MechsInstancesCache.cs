using System.Collections.Generic;
using Game.Core;
using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// The menu's 3D mechs, one per garage mech, kept between the lists that show them: a list takes
	/// a mech's instance (made once, through HangarMechFactory) and gives it back when it clears.
	/// DestroyCache drops a mech's instance, so the next list makes it anew from the mech's data.
	/// </summary>
	public class MechsInstancesCache
	{
		public static readonly MechsInstancesCache instance = new MechsInstancesCache();

		private readonly Dictionary<string, Component> _instances = new Dictionary<string, Component>();

		/// <summary>
		/// The mech's kept instance, active; made when there is none (or it went with its scene).
		/// </summary>
		public Component Take(MechFullInfo mech)
		{
			Component kept;
			if (_instances.TryGetValue(mech.Id, out kept) && kept != null)
			{
				kept.gameObject.SetActive(true);
				return kept;
			}
			kept = HangarMechFactory.SpawnMech(mech, null) as Component;
			if (kept != null)
			{
				_instances[mech.Id] = kept;
			}
			return kept;
		}

		/// <summary>
		/// Takes the instance out of its list, inactive, until a list takes it again.
		/// </summary>
		public void GiveBack(Component mech)
		{
			mech.transform.SetParent(null, false);
			mech.gameObject.SetActive(false);
		}

		public void DestroyCache(MechFullInfo mech)
		{
			Component kept;
			if (_instances.TryGetValue(mech.Id, out kept))
			{
				_instances.Remove(mech.Id);
				if (kept != null)
				{
					Object.Destroy(kept.gameObject);
				}
			}
		}
	}
}
