using UnityEngine;

namespace Game.Core
{
	/// <summary>
	/// A behaviour whose [WRInject] members are filled from the active contexts when it wakes.
	/// </summary>
	public abstract class Resolver : MonoBehaviour
	{
		protected virtual void Awake()
		{
			App.Instance.Resolve(this);
		}
	}
}
