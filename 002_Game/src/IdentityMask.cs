/*
 * Bit flags for how another player relates to this one, combinable.
 */
using System;

[Flags]
public enum IdentityMask
{
	Unknown = 0,
	PlatformSocialFriend = 1,
	FacebookFriend = 2,
	MatchTeamMate = 4,
	MatchEnemy = 8,
	ClanMember = 0x10
}
