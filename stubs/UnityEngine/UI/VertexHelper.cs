// Stands in for Unity's VertexHelper: the vertices a graphic builds for its mesh.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class VertexHelper
	{
		private readonly List<Vector3> _positions = new List<Vector3>();

		/// <summary>Removes every vertex.</summary>
		public void Clear()
		{
			_positions.Clear();
		}
	}
}
