namespace GameUI.Tools.BoolViewDelegates
{
	/// <summary>
	/// Sets one bool on a group of view delegates.
	/// </summary>
	public static class BoolViewDelegateExtensions
	{
		/// <summary>
		/// Passes the value to every delegate; null entries are skipped.
		/// </summary>
		public static void SetBool(this BoolViewDelegate[] delegates, bool value)
		{
			if (delegates == null)
			{
				return;
			}
			for (var i = 0; i < delegates.Length; i++)
			{
				if (delegates[i] != null)
				{
					delegates[i].SetBool(value);
				}
			}
		}
	}
}
