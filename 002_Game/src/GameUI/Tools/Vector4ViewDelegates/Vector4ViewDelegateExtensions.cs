using UnityEngine;

namespace GameUI.Tools.Vector4ViewDelegates
{
	/// <summary>
	/// Sets one value on a group of view delegates.
	/// </summary>
	public static class Vector4ViewDelegateExtensions
	{
		/// <summary>
		/// Passes the value to every delegate; null entries are skipped.
		/// </summary>
		public static void SetVector4(this Vector4ViewDelegate[] delegates, Vector4 value)
		{
			if (delegates == null)
			{
				return;
			}
			for (var i = 0; i < delegates.Length; i++)
			{
				if (delegates[i] != null)
				{
					delegates[i].SetVector4(value);
				}
			}
		}
	}
}
