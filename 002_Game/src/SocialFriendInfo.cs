using ApiPlayer = BattleMechs.Client.Api.V1.Players.Player;

/// <summary>
/// A player the player knows, and how (IdentityMask flags: platform or Facebook friend, clanmate,
/// player met in battle).
/// </summary>
public class SocialFriendInfo
{
	public SocialFriendInfo(ApiPlayer player, IdentityMask identity)
	{
		Player = player;
		Identity = identity;
	}

	public ApiPlayer Player { get; private set; }

	public IdentityMask Identity { get; private set; }
}
