// Stands in for Unity's Transform: local values and their world composition (filled in by the math of the engine core).
namespace UnityEngine
{
	public partial class Transform
	{
		/// <summary>World values to keep across a change of parent; null while transforms carry no positions.</summary>
		private object CaptureWorld()
		{
			return null;
		}

		private void RestoreWorld(object world)
		{
		}

		private void CopyLocalFrom(Transform other)
		{
		}
	}
}
