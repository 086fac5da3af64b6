// Stands in for the Image Video Contact Picker plugin (ImageVideoContactPicker): there is no gallery here, so browsing reports an error.
using System;
using UnityEngine;

namespace ImageVideoContactPicker
{
	public static class AndroidPicker
	{
		/// <summary>
		/// Would open the gallery; PickerEventListener.onError answers at once instead.
		/// </summary>
		public static void BrowseImage(bool cropping, int aspectX, int aspectY)
		{
			PickerEventListener.RaiseError("No image gallery is available on this device");
		}
	}

	/// <summary>
	/// The picker's results.
	/// </summary>
	public static class PickerEventListener
	{
#pragma warning disable 67 // raised by a picked image or a dismissed gallery, and no gallery is here
		public static event Action<string, Texture2D> onImageLoad;
		public static event Action onCancel;
#pragma warning restore 67
		public static event Action<string> onError;

		internal static void RaiseError(string message)
		{
			var handler = onError;
			if (handler != null)
				handler(message);
		}
	}
}
