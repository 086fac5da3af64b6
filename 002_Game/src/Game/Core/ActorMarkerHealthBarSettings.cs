namespace Game.Core
{
	/// <summary>
	/// The player's choice of when the battle markers show other mechs' health bars.
	/// </summary>
	public class ActorMarkerHealthBarSettings
	{
		public enum ShowSettings
		{
			On,
			/// <summary>
			/// Shown only while the local mech can heal others.
			/// </summary>
			OnHealer,
			Off
		}

		public ActorMarkerHealthBarSettings(ShowSettings showSetting)
		{
			ShowSetting = showSetting;
		}

		public ShowSettings ShowSetting { get; private set; }
	}
}
