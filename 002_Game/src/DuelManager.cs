using Game.Core;

/// <summary>
/// The player's duel (PlayerContext.DuelManager): none until one is made or joined.
/// </summary>
public class DuelManager : Service
{
	public DuelInfo Duel { get; private set; }

	/// <summary>
	/// The player is in a duel.
	/// </summary>
	public static bool HasValidDuel
	{
		get { return PlayerContext.DuelManager != null && PlayerContext.DuelManager.Duel != null && !string.IsNullOrEmpty(PlayerContext.DuelManager.Duel.Id); }
	}

	public override void End()
	{
		Duel = null;
	}
}
