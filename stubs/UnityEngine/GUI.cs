// Stands in for Unity's immediate-mode GUI: nothing is drawn; the host may click a button by its caption.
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

		/// <summary>
		/// The host's click for the next GUI pass (EngineLoop's OnGUI): the first button drawn with
		/// this caption is clicked, and the click is spent; null when none waits.
		/// </summary>
		public static string PendingClick;

		/// <summary>There is no pointer: a button is clicked only by the host's PendingClick.</summary>
		public static bool Button(Rect position, string text)
		{
			if (PendingClick == null || PendingClick != text)
				return false;
			PendingClick = null;
			return true;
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
