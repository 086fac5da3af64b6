/*
 * Instantiates an object under an optional parent and, in the generic form, returns a component of
 * the requested type from it, destroying the instance and returning null when that component is
 * missing.
 */
using UnityEngine;
using Object = UnityEngine.Object;

namespace Game.Offers.UI
{
	public static class ViewFactory
	{
		public static V CreateView<V>(Object original, Transform mountingPoint) where V : class
		{
			V res = default(V);
			GameObject instance = CreateView(original, mountingPoint);
			if (instance != null)
			{
				res = instance.GetComponent<V>();
				if (res == null)
				{
					Object.Destroy(instance);
				}
			}
			return res;
		}
		
		public static GameObject CreateView(Object original, Transform mountingPoint)
		{
			// The cast requires the original to be a GameObject; SetParent with false keeps the
			// instance's local position, rotation and scale rather than its world placement.
			GameObject instance = (GameObject)Object.Instantiate(original);
			if (instance != null && mountingPoint != null)
			{
				instance.transform.SetParent(mountingPoint, false);
			}
			return instance;
		}
	}
}
