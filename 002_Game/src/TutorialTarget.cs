using UnityEngine;

/// <summary>
/// Marks an object the tutorial points at; Id names the step's target.
/// </summary>
public class TutorialTarget : MonoBehaviour
{
	public string Id;

	/// <summary>
	/// The target the running tutorial step points at; null while no tutorial runs.
	/// </summary>
	public static string ActiveId;

	/// <summary>
	/// Shown while the tutorial's arrow points here; optional.
	/// </summary>
	public GameObject Arrow;

	/// <summary>
	/// Whether the running tutorial step points its arrow at this target.
	/// </summary>
	public bool NeedAndAllowShowArrow()
	{
		return !string.IsNullOrEmpty(Id) && Id == ActiveId;
	}

	/// <summary>
	/// Shows the arrow when the tutorial points here, else hides it (after Id changed).
	/// </summary>
	public void SyncState()
	{
		if (Arrow != null)
		{
			Arrow.SetActive(NeedAndAllowShowArrow());
		}
	}

	/// <summary>
	/// A tab the tutorial can press for the player.
	/// </summary>
	public interface ITabCallback
	{
		void OnClick();
	}
}
