using System;
using UnityEngine;

namespace Game.Weapon
{
	public interface ITargetController
	{
		bool isDetectTargetEnabled
		{
			get;
			set;
		}

		IAimTarget Target
		{
			get;
			set;
		}

		float distanceToTarget
		{
			get;
		}

		float maxDetectDistance
		{ 
			get; 
			set; 
		}

		bool isTargetInWeaponRange 
		{ 
			get; 
		}
		/// <summary>
		/// Считает наведение без учета скорости пули
		/// </summary>
		/// <returns>Наведение.</returns>
		float GetBaseTargetParameters(out Vector3 directionToTarget);

		/// <summary>
		/// Позиция из которой вычисляется наведение
		/// </summary>
		Vector3 originPosition { get; }
				
		/// <summary>
		/// Считает наведение с учётом скорости пули
		/// </summary>
		/// <param name="invProjectileSpeed">1 / скорость пули</param>
		/// <param name="direction">Куда выстрелить</param>
		/// <returns>Наведение</returns>
		float CalculateTargetParameters(float invProjectileSpeed, out Vector3 direction);

		/// <summary>
		/// As with the overload above, pass the reciprocal: a projectile speed of 50 gives
		/// invProjectileSpeed 0.02.
		/// </summary>
		float CalculateTargetParameters(float invProjectileSpeed, Vector3 position, out Vector3 direction);

		/// <summary>
		/// Takes the target as an argument, so aim can be computed for a target other than Target.
		/// </summary>
		float CalculateTargetParameters(IAimTarget target, float invProjectileSpeed, out Vector3 direction);

		event Action<IAimTarget> TargetChangedEvent;
	}
}
