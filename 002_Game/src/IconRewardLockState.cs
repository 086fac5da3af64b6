/// <summary>
/// Three display states for a reward icon: invisible, unlocked or locked.
/// </summary>
public enum IconRewardLockState
{
	Invisible,
	Unlocked,
	Locked
}
