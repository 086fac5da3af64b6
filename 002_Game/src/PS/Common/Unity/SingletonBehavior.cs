using UnityEngine;

namespace PS.Common.Unity
{
	/// <summary>
	/// A behaviour that exists once: Instance finds the one in the scene or makes it on a new
	/// object that survives scene loads.
	/// </summary>
	public abstract class SingletonBehavior<T> : MonoBehaviour where T : SingletonBehavior<T>
	{
		private static T _instance;

		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = FindObjectOfType<T>();
					if (_instance == null)
					{
						var go = new GameObject(typeof(T).Name);
						DontDestroyOnLoad(go);
						_instance = go.AddComponent<T>();
					}
				}
				return _instance;
			}
		}
	}
}
