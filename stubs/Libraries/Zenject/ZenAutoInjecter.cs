// Stands in for Zenject's ZenAutoInjecter: a component a prefab carries so that its copies are injected from the scene's context.
using UnityEngine;

namespace Zenject
{
	/// <summary>
	/// On Awake (before the Starts, where views ask for their mediators), injects the behaviours
	/// of its object and its children from the scene context's container; outside a context it
	/// injects nothing.
	/// </summary>
	public class ZenAutoInjecter : MonoBehaviour
	{
		private void Awake()
		{
			var container = MonoInstaller.SceneContainer;
			if (container == null)
				return;
			foreach (var behaviour in GetComponentsInChildren<MonoBehaviour>(true))
			{
				if (!(behaviour is MonoInstaller) && !(behaviour is ZenAutoInjecter))
					container.Inject(behaviour);
			}
		}
	}
}
