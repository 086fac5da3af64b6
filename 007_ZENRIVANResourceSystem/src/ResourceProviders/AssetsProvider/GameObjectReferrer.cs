/*
 * Wraps a GameObject as an IReferrer and reuses one wrapper per GameObject through a static
 * dictionary keyed by its hash code. Create first prunes wrappers whose GameObject has been
 * destroyed, all under a lock on the removal set, and then returns the existing wrapper or a new
 * one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider
{
	public class GameObjectReferrer : IReferrer
	{
		public GameObject GameObject { get; private set; }
		private static readonly Dictionary<int, GameObjectReferrer> _referrersHash = new Dictionary<int, GameObjectReferrer>();
		private static readonly HashSet<int> _hashesToRemove = new HashSet<int>();

		#region Public methods

		public static GameObjectReferrer Create(GameObject referrer)
		{
			lock (_hashesToRemove)
			{
				if (referrer == null)
					throw new ArgumentNullException("referrer");

				#region Clear removed objects

				_hashesToRemove.Clear();
				foreach (var key in _referrersHash.Keys)
				{
					// Unity's overloaded equality makes a destroyed GameObject compare equal to
					// null, so this check catches destroyed objects as well as missing ones.
					if (_referrersHash[key].GameObject == null)
						_hashesToRemove.Add(key);
				}
				foreach (var key in _hashesToRemove)
				{
					_referrersHash.Remove(key);
				}

				#endregion

				GameObjectReferrer item;
				var hash = referrer.GetHashCode();
				if (!_referrersHash.TryGetValue(hash, out item))
				{
					item = new GameObjectReferrer(referrer);
					_referrersHash.Add(hash, item);
				}

				return item;
			}
		}


		#endregion

		private GameObjectReferrer(GameObject gameObject)
		{
			GameObject = gameObject;
		}

		public bool IsDisposed()
		{
			return GameObject == null;
		}

		#region Object

		public override bool Equals(object obj)
		{
			var myobj = obj as GameObjectReferrer;

			if (myobj == null)
				return false;

			return GameObject == myobj.GameObject;
		}
		
		#endregion



	}
}
