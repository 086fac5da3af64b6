namespace BattleMechs.Client.Api.V1.Players
{
	/// <summary>
	/// A player built on the client from a clan participant's fields (see ClanMember).
	/// </summary>
	public class LoginDetails : Player
	{
	}
}
