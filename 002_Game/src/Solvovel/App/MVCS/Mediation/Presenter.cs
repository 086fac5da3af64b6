/*
 * MonoBehaviour that calls OnRegister in Awake and OnRemove in OnDestroy.
 */
using UnityEngine;

namespace Solvovel.App.MVCS.Mediation
{
	public class Presenter : MonoBehaviour
	{
		private void Awake()
		{
			OnRegister();
		}

		private void OnDestroy() { OnRemove(); }
		protected virtual void OnRegister() { }
		protected virtual void OnRemove() { }
}
}
