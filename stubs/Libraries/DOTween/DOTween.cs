// Stands in for DOTween (DG.Tweening): a tween jumps to its end value at once, so it is done (not playing) as soon as it is made.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	/// <summary>
	/// Easing curves (serialized in views by name).
	/// </summary>
	public enum Ease
	{
		OutCubic,
		InOutBack,
	}

	public static class DOTween
	{
		/// <summary>
		/// Tweens a float from the getter's value to endValue; here it is set to endValue at once.
		/// </summary>
		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return Tweener.Complete(() => setter(endValue));
		}

		/// <summary>
		/// Kills the running tweens of the target and returns how many; tweens end as they start
		/// here, so none is ever running.
		/// </summary>
		public static int Kill(object targetOrId, bool complete = false)
		{
			return 0;
		}
	}

	public class Tweener
	{
		private Tweener()
		{
		}

		/// <summary>
		/// The curve set by SetEase; a tween that jumps to its end follows none.
		/// </summary>
		public Ease Ease { get; internal set; }

		/// <summary>
		/// False: every tween here is done when made.
		/// </summary>
		public bool IsPlaying()
		{
			return false;
		}

		/// <summary>
		/// The tween is already at its end, so there is nothing to stop.
		/// </summary>
		public void Kill(bool complete = false)
		{
		}

		/// <summary>
		/// A tween that has already reached its end.
		/// </summary>
		internal static Tweener Complete(Action applyEndValue)
		{
			applyEndValue();
			return new Tweener();
		}
	}

	public static class TweenSettingsExtensions
	{
		public static Tweener SetEase(this Tweener tween, Ease ease)
		{
			tween.Ease = ease;
			return tween;
		}
	}

	public static class ShortcutExtensions
	{
		/// <summary>
		/// Moves the anchored position to endValue (here at once).
		/// </summary>
		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
		{
			return Tweener.Complete(() => target.anchoredPosition = endValue);
		}
	}
}
