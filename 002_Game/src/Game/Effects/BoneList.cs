using System.Collections.Generic;
using UnityEngine;

namespace Game.Effects
{
	/// <summary>
	/// The bone names of an effect's skinned mesh, in its skin order, so the effect can be skinned
	/// to another hierarchy with the same names.
	/// </summary>
	public class BoneList : MonoBehaviour
	{
		[SerializeField] string[] _boneNames;

		/// <summary>
		/// The transforms under root (root included) named as the listed bones, in list order; a
		/// name not found there gives null.
		/// </summary>
		public Transform[] ExtractBones(Transform root)
		{
			var byName = new Dictionary<string, Transform>();
			foreach (var bone in root.GetComponentsInChildren<Transform>(true))
			{
				if (!byName.ContainsKey(bone.name))
				{
					byName.Add(bone.name, bone);
				}
			}
			var bones = new Transform[_boneNames.Length];
			for (var i = 0; i < _boneNames.Length; i++)
			{
				Transform bone;
				byName.TryGetValue(_boneNames[i], out bone);
				bones[i] = bone;
			}
			return bones;
		}
	}
}
