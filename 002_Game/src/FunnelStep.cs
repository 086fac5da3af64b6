/*
 * Names ordered player progress steps, from login to battle statistics.
 */
using UnityEngine;

public enum FunnelStep
{
  LoginNoSocial,
  LoginSocialNew,
  LoginSocialOld,
  NickName,
  PressStart,
  MatchStart,
  FirstMatchEnd,
  BattleStatistics,
  /// <summary>
  /// Implicitly valued 8, the count of steps declared before it.
  /// </summary>
  Last
}
