using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// How a TimerUpgrade's seconds run.
/// </summary>
public enum TimerBehaviour
{
	Countdown,
	Countup,
}

/// <summary>
/// A label that shows a running time (as UIUtils.GetStringForSeconds, put into an optional
/// format's {0}), or a fixed text once the countdown is stopped.
/// </summary>
public class TimerUpgrade : MonoBehaviour
{
	/// <summary>
	/// Raised each time the shown time changes.
	/// </summary>
	public Action OnTimerUpdated;

	private Coroutine _countdown;
	private string _format;

	/// <summary>
	/// The seconds the timer shows now.
	/// </summary>
	public float Seconds { get; private set; }

	public string text
	{
		get
		{
			var label = GetComponent<Text>();
			return label != null ? label.text : string.Empty;
		}
		set { UIUtils.SetValueToText(GetComponent<Text>(), value); }
	}

	/// <summary>
	/// Shows the label and runs the time from seconds: a countdown ends at zero, runs onStop and,
	/// if hideOnFinish, hides the label; a count-up runs until stopped.
	/// </summary>
	public void Show(float seconds, Action onStop, string format = null, TimerBehaviour behaviour = TimerBehaviour.Countdown, bool hideOnFinish = true)
	{
		StopCountdown();
		gameObject.SetActive(true);
		_format = format;
		Seconds = Mathf.Max(0f, seconds);
		Redraw();
		_countdown = StartCoroutine(Run(behaviour, onStop, hideOnFinish));
	}

	/// <summary>
	/// As Show, counting down or up.
	/// </summary>
	public void Show(float seconds, Action onStop, string format, bool countdown, bool hideOnFinish)
	{
		Show(seconds, onStop, format, countdown ? TimerBehaviour.Countdown : TimerBehaviour.Countup, hideOnFinish);
	}

	public void Hide()
	{
		StopCountdown();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Stops the time and shows the text as it is.
	/// </summary>
	public void SetTextAndStopCountdown(string value)
	{
		StopCountdown();
		UIUtils.SetValueToText(GetComponent<Text>(), value);
	}

	/// <summary>
	/// Stops the time at zero and clears the label.
	/// </summary>
	public void Reset()
	{
		StopCountdown();
		Seconds = 0f;
		UIUtils.SetValueToText(GetComponent<Text>(), string.Empty);
	}

	private IEnumerator Run(TimerBehaviour behaviour, Action onStop, bool hideOnFinish)
	{
		while (behaviour == TimerBehaviour.Countup || Seconds > 0f)
		{
			yield return null;
			var step = behaviour == TimerBehaviour.Countup ? Time.deltaTime : -Time.deltaTime;
			Seconds = Mathf.Max(0f, Seconds + step);
			Redraw();
		}
		_countdown = null;
		if (onStop != null)
			onStop();
		if (hideOnFinish)
			gameObject.SetActive(false);
	}

	private void Redraw()
	{
		var time = UIUtils.GetStringForSeconds(Mathf.Ceil(Seconds));
		UIUtils.SetValueToText(GetComponent<Text>(), string.IsNullOrEmpty(_format) ? time : string.Format(_format, time));
		if (OnTimerUpdated != null)
			OnTimerUpdated();
	}

	private void StopCountdown()
	{
		if (_countdown != null)
			StopCoroutine(_countdown);
		_countdown = null;
	}
}
