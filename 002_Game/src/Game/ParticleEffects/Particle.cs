/*
 * Serializable particle array settings that store each value as a minimum plus a range, with one
 * fixed color.
 */
using System;
using UnityEngine;

namespace Game.ParticleEffects
{
	// 파티클 배열 설정
	[Serializable]
	public class Particle
	{
		public float offsetMin;
		public float offsetRange;
		public float speedMin;
		public float speedRange;

		public float startRotationMin;
		public float startRotationRange;

		public float sizeMin;
		public float sizeRange;
			
		public float lifetimeMin;
		public float lifetimeRange;
		public Color32 color;
	}
}
