using UnityEngine;

/// <summary>
/// The equipment strip's feel: how items scale and fade away from the centre, and the timings of
/// its snapping, paging and widget fades.
/// </summary>
public class EquipmentStripConfig : ScriptableObject
{
	/// <summary>
	/// Item scale by its distance from the strip's centre.
	/// </summary>
	public AnimationCurve ScalingCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f));

	/// <summary>
	/// Item alpha by its distance from the strip's centre.
	/// </summary>
	public AnimationCurve FadingCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f));

	public float WidgetsFadeDuration = 0.2f;
	public float PagingScrollTime = 0.3f;

	/// <summary>
	/// Below this scroll speed the strip snaps to the nearest item.
	/// </summary>
	public float SnappingMinVelocity = 100f;
	public float SnappingDuration = 0.25f;
}
