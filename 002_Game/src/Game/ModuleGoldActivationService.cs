namespace Game
{
	/// <summary>
	/// Whether the player has allowed modules to be activated for gold in battle; once allowed, it
	/// stays allowed for the rest of the session.
	/// </summary>
	public static class ModuleGoldActivationService
	{
		public static bool ModuleGoldActivationAllowed { get; private set; }

		public static void SetAllowed()
		{
			ModuleGoldActivationAllowed = true;
		}
	}
}
