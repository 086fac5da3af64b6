using UnityEngine;

/// <summary>
/// Marks an object the tutorial points at; Id names the step's target.
/// </summary>
public class TutorialTarget : MonoBehaviour
{
	public string Id;

	/// <summary>
	/// The sides of the target the tutorial's arrows point from.
	/// </summary>
	public bool up;
	public bool down;
	public bool left;
	public bool right;

	/// <summary>
	/// Shows the arrow objects of the target (children named Up, Down, Left, Right, where the view
	/// has them) by the sides set.
	/// </summary>
	public void SyncState()
	{
		SetArrow("Up", up);
		SetArrow("Down", down);
		SetArrow("Left", left);
		SetArrow("Right", right);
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
