using System;
using BattleMechs.Client.Game;
using UnityEngine;

namespace Game.Gameplay.DynamicObjects
{
	/// <summary>
	/// Sits on the match object and spawns the map objects the server places during a battle (dark
	/// zones ...), one prefab per object type.
	/// </summary>
	public class DynamicObjectManager : MonoBehaviour
	{
		[Serializable]
		struct ObjectPrefab
		{
			public MapObjectType Type;
			public GameObject Prefab;
		}

		[SerializeField] ObjectPrefab[] _prefabs;

		/// <summary>
		/// Puts a copy of the type's prefab at the place; a type without a prefab spawns nothing.
		/// </summary>
		public void Create(MapObjectType objectType, Vector3 position, Quaternion rotation)
		{
			for (var i = 0; i < _prefabs.Length; i++)
			{
				if (_prefabs[i].Type == objectType && _prefabs[i].Prefab != null)
				{
					Instantiate(_prefabs[i].Prefab, position, rotation);
					return;
				}
			}
		}
	}
}
