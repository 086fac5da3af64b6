using UnityEngine;

namespace Game.Core
{
	/// <summary>
	/// The behaviour, loaded from the prefab "Core/CoroutineApiProvider", that the coroutine runner
	/// starts its coroutines on. It lives until Release.
	/// </summary>
	public class CoroutineApiProvider : MonoBehaviour
	{
		private void Awake()
		{
			DontDestroyOnLoad(gameObject);
		}

		/// <summary>
		/// Destroys the provider's object, which ends the coroutines running on it.
		/// </summary>
		public void Release()
		{
			Destroy(gameObject);
		}
	}
}
