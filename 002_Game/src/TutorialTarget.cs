using UnityEngine;

/// <summary>
/// Marks an object the tutorial points at; Id names the step's target.
/// </summary>
public class TutorialTarget : MonoBehaviour
{
	public string Id;

	/// <summary>
	/// A tab the tutorial can press for the player.
	/// </summary>
	public interface ITabCallback
	{
		void OnClick();
	}
}
