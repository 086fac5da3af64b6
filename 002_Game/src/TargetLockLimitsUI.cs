using UnityEngine;

/// <summary>
/// The frame shown around the screen while a target is locked.
/// </summary>
public class TargetLockLimitsUI : MonoBehaviour
{
	public void SetActive(bool active)
	{
		gameObject.SetActive(active);
	}
}
