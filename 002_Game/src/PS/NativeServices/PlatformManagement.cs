using System;
using UnityEngine;

namespace PS.NativeServices
{
	/// <summary>
	/// What the native layer reports about the device. This host has no native layer: the device is
	/// the one SystemInfo names, with a hardware keyboard unless the application runs as a mobile
	/// platform, and without Java.
	/// </summary>
	public static class PlatformManagement
	{
		public sealed class CursorInfo
		{
			public bool Visible { get; set; }
		}

		public sealed class DeviceInfo
		{
			public DeviceInfo(string deviceName, bool hasQwertyKeyboard, CursorInfo cursor)
			{
				DeviceName = deviceName;
				HasQwertyKeyboard = hasQwertyKeyboard;
				Cursor = cursor;
			}

			public string DeviceName { get; private set; }
			public bool HasQwertyKeyboard { get; private set; }
			public CursorInfo Cursor { get; private set; }
		}

		private static readonly CursorInfo _cursor = new CursorInfo { Visible = true };
		private static DeviceInfo _currentDevice;

		/// <summary>
		/// Raised when a read of CurrentDevice finds the keyboard presence changed since the last read.
		/// </summary>
		public static event Action<DeviceInfo> OnDeviceConfigurationChanged;

		public static DeviceInfo CurrentDevice
		{
			get
			{
				var deviceName = SystemInfo.deviceModel;
				var hasKeyboard = !Application.isMobilePlatform;
				if (_currentDevice == null || _currentDevice.DeviceName != deviceName || _currentDevice.HasQwertyKeyboard != hasKeyboard)
				{
					var keyboardChanged = _currentDevice != null && _currentDevice.HasQwertyKeyboard != hasKeyboard;
					_currentDevice = new DeviceInfo(deviceName, hasKeyboard, _cursor);
					var handler = OnDeviceConfigurationChanged;
					if (keyboardChanged && handler != null)
						handler(_currentDevice);
				}
				return _currentDevice;
			}
		}

		/// <summary>
		/// The Java class, or null on a device without it; this host has no Java at all.
		/// </summary>
		public static AndroidJavaClass LoadJavaClass(string className)
		{
			try
			{
				return new AndroidJavaClass(className);
			}
			catch (AndroidJavaException)
			{
				return null;
			}
		}
	}
}
