// Stands in for Unity's immediate-mode GUI: nothing is drawn and no control is ever clicked.
namespace UnityEngine
{
	public class GUIStyle
	{
		public GUIStyle(string styleName)
		{
			name = styleName;
		}

		public string name { get; set; }
		public float fixedWidth { get; set; }
		public float fixedHeight { get; set; }
		public int fontSize { get; set; }
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		/// <summary>Draws nothing: the stand-in has no screen.</summary>
		public static void Label(Rect position, string text)
		{
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
		}

		/// <summary>There is no pointer, so a button is never clicked.</summary>
		public static bool Button(Rect position, string text)
		{
			return false;
		}

		/// <summary>Runs the window's contents and keeps it where it is (it can't be dragged).</summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			func(id);
			return clientRect;
		}

		public static void DragWindow()
		{
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar)
		{
			return scrollPosition;
		}

		public static void EndScrollView()
		{
		}
	}
}
