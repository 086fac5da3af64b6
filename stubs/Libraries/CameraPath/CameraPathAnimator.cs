// Stands in for Camera Path Animator's CameraPathAnimator: holds the object it would move along its path; no path is drawn or played here.
using UnityEngine;

public class CameraPathAnimator : MonoBehaviour
{
	/// <summary>
	/// The transform moved along the path (the benchmark's camera).
	/// </summary>
	public Transform animationObject;
}
