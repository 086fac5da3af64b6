using BattleMechs.Client.Api.V1.Duels;

/// <summary>
/// The player's duel as the duel screens read it (PlayerContext.DuelManager.Duel): its id, its
/// state on the server and the player's role in it.
/// </summary>
public class DuelInfo
{
	/// <summary>
	/// What the player may do in the duel: the duel master sets its preferences, a team leader
	/// leads a team into battle, a member follows.
	/// </summary>
	public enum Role
	{
		Member,
		TeamLeader,
		DuelMaster
	}

	public DuelInfo(string id, Duel state, Role myRole)
	{
		Id = id;
		State = state;
		MyRole = myRole;
	}

	public string Id { get; private set; }

	public Duel State { get; private set; }

	public Role MyRole { get; private set; }
}
