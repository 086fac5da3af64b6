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
	/// The sides of the target the tutorial's arrows point from.
	/// </summary>
	public bool up;
	public bool down;
	public bool left;
	public bool right;

	/// <summary>
	/// Whether the running tutorial step points its arrow at this target.
	/// </summary>
	public bool NeedAndAllowShowArrow()
	{
		return !string.IsNullOrEmpty(Id) && Id == ActiveId;
	}

	/// <summary>
	/// Shows the arrow objects of the target (children named Up, Down, Left, Right, where the view
	/// has them) by the sides set while the tutorial points here, else hides them.
	/// </summary>
	public void SyncState()
	{
		bool show = NeedAndAllowShowArrow();
		SetArrow("Up", show && up);
		SetArrow("Down", show && down);
		SetArrow("Left", show && left);
		SetArrow("Right", show && right);
	}

	private void SetArrow(string side, bool on)
	{
		Transform arrow = transform.Find(side);
		if (arrow != null)
		{
			arrow.gameObject.SetActive(on);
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
