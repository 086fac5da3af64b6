/*
 * Ties a named context's lifetime to a scene object. The name must be registered in App and not
 * already active.
 */
using ZENRIVAN.Logs;
using PS.SystemExtensions;
using UnityEngine;

namespace Game.Core
{
	public class ContextHolder : MonoBehaviour
	{
		[SerializeField]
		public string ContextName;

		private void Awake()
		{
			App.Instance.BeginContext(ContextName);
		}
		
		private void OnDestroy()
		{
			App.Instance.EndContext(ContextName);
		}
	}
}
