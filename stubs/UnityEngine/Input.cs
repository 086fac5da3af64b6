// Stands in for Unity's Input: the device has no touches, buttons or joysticks; its axes are what the host holds (SetAxis), its key the one the host presses for a frame (KeyDown).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		Alpha4 = 52,
		Alpha5 = 53,
		Alpha6 = 54,
		Alpha7 = 55,
		Alpha8 = 56,
		Alpha9 = 57,
		BackQuote = 96,
		A = 97,
		D = 100,
		S = 115,
		W = 119,
		Keypad0 = 256,
		Keypad1 = 257,
		Keypad2 = 258,
		Keypad3 = 259,
		Keypad4 = 260,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		RightShift = 303,
		LeftShift = 304
	}

	public enum CursorLockMode
	{
		None = 0,
		Locked = 1,
		Confined = 2
	}

	public static class Input
	{
		private static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();

		/// <summary>The host holds an axis of the Input Manager (a stick pushed: -1 .. 1) until set back to 0.</summary>
		public static void SetAxis(string axisName, float value)
		{
			Axes[axisName] = Mathf.Clamp(value, -1f, 1f);
		}

		/// <summary>Lets go of every axis (a new start).</summary>
		public static void ReleaseAxes()
		{
			Axes.Clear();
		}

		/// <summary>The key the host holds down for one frame (None: no key).</summary>
		public static KeyCode KeyDown;

		public static bool multiTouchEnabled { get; set; } = true;

		public static int touchCount
		{
			get { return 0; }
		}

		public static bool GetKey(KeyCode key)
		{
			return false;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return key != KeyCode.None && key == KeyDown;
		}

		public static bool GetButton(string buttonName)
		{
			return false;
		}

		public static bool GetButtonDown(string buttonName)
		{
			return false;
		}

		public static bool GetButtonUp(string buttonName)
		{
			return false;
		}

		public static float GetAxis(string axisName)
		{
			float value;
			return Axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		public static string[] GetJoystickNames()
		{
			return new string[0];
		}
	}
}
