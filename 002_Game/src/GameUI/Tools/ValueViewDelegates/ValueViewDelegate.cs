using UnityEngine;

namespace GameUI.Tools.ValueViewDelegates
{
	/// <summary>
	/// Shows a value against its maximum (a bar, a countdown text).
	/// </summary>
	public abstract class ValueViewDelegate : MonoBehaviour
	{
		public abstract void SetMax(float max);

		public abstract void SetCurrent(float current);
	}

	public static class ValueViewDelegateExtensions
	{
		/// <summary>
		/// A null array or null entries are skipped.
		/// </summary>
		public static void SetMax(this ValueViewDelegate[] delegates, float max)
		{
			if (delegates == null)
			{
				return;
			}

			for (int i = 0; i < delegates.Length; i++)
			{
				if (delegates[i] != null)
				{
					delegates[i].SetMax(max);
				}
			}
		}

		public static void SetCurrent(this ValueViewDelegate[] delegates, float current)
		{
			if (delegates == null)
			{
				return;
			}

			for (int i = 0; i < delegates.Length; i++)
			{
				if (delegates[i] != null)
				{
					delegates[i].SetCurrent(current);
				}
			}
		}
	}
}
