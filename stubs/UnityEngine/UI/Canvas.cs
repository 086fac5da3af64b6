// Stands in for Unity's Canvas: the root of a UI; it keeps its settings and draws nothing.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
		[SerializeField]
		private bool _pixelPerfect;

		public bool pixelPerfect
		{
			get { return _pixelPerfect; }
			set { _pixelPerfect = value; }
		}

		/// <summary>Brings every canvas's layout and meshes up to date; the stand-in lays out and draws nothing, so none is out of date.</summary>
		public static void ForceUpdateCanvases()
		{
		}
	}
}
