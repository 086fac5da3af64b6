/*
 * Combinable flags for how another player is related to this one, with Unknown as zero.
 */
using System;

[Flags]
public enum FriendType
{
  Unknown = 0,
  PlatformSocialFriend = 1 << 0,
  FacebookFriend = 1 << 1,
  MatchTeamMate = 1 << 2,
  MatchEnemy = 1 << 3,
  ClanMember = 1 << 4
}
