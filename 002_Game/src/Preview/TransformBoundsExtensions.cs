using UnityEngine;

namespace Preview
{
	/// <summary>
	/// World-space bounds of what a transform draws.
	/// </summary>
	public static class TransformBoundsExtensions
	{
		/// <summary>
		/// The box around every renderer under the transform (its own included); with no renderer,
		/// an empty box at the transform's position.
		/// </summary>
		public static Bounds GetBounds(this Transform root)
		{
			var renderers = root.GetComponentsInChildren<Renderer>();
			var result = new Bounds(root.position, Vector3.zero);
			var first = true;
			foreach (var renderer in renderers)
			{
				var local = renderer.localBounds;
				var min = local.min;
				var max = local.max;
				for (int i = 0; i < 8; i++)
				{
					var corner = new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z);
					var world = renderer.transform.TransformPoint(corner);
					if (first)
					{
						result = new Bounds(world, Vector3.zero);
						first = false;
					}
					else
					{
						result.Encapsulate(world);
					}
				}
			}
			return result;
		}
	}
}
