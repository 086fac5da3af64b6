using UnityEngine;

/// <summary>
/// Marks an object the tutorial points at; Id names the step's target.
/// </summary>
public class TutorialTarget : MonoBehaviour
{
	public string Id;
}
