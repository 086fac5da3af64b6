/*
 * String constants for referral reward outcomes, each equal to its own name.
 */
namespace BattleMechs.Client.Message
{
	public class ReferralType
	{
		public const string NO_REFERRAL = "NO_REFERRAL";
		public const string ALREADY_REWARDED = "ALREADY_REWARDED";
		public const string OLD_PLAYER_REWARD = "OLD_PLAYER_REWARD";
		public const string WAS_NOT_INVITED_REWARD = "WAS_NOT_INVITED_REWARD";
		public const string FULL_REWARD = "FULL_REWARD";
	}
}
