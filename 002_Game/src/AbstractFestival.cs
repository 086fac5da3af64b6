/*
 * Models a festival with a time window taken from a server message, judged against server time in
 * milliseconds. Apply copies the message fields, and subclasses turn the festival on and off
 * through Activate and Deactivate. StartCoroutines schedules a timer that posts an inbox message
 * when the festival begins and another that deactivates it and posts a message when it ends.
 * Invalidate ends it early, whatever the clock says.
 */
using System.Collections;
using BattleMechs.Client.Message;
using Game.Core;
using Game.Mail;
using UnityEngine;

public abstract class AbstractFestival {
	public string Id { get; private set; }
	public string Type { get; private set; }
	public long From { get; private set; }
	public long To { get; private set; }

	public virtual Price.CurrencyType CurrencyId { get; protected set; }

	public long StartBonus { get; protected set; }

	private Coroutine _timerToBegin;
	private Coroutine _timerToEnd;
	private bool _invalidated;

	protected AbstractFestival() { }

	public abstract void Activate();
	public abstract void Deactivate();

	public virtual void Apply(FestivalParamsMessage serverFestivalInfo) {
		Id = serverFestivalInfo.id;
		Type = serverFestivalInfo.type;
		From = serverFestivalInfo.fromTime;
		To = serverFestivalInfo.toTime;
		StartBonus = serverFestivalInfo.startBonus;
	}

	public virtual bool IsActive() {
		long currentTime = ServerTimeUtils.currentServerTime;
		// The window is half-open: at exactly From it is active, and at exactly To it is expired.
		return !_invalidated && From <= currentTime && To > currentTime;
	}

	public virtual bool IsExpired() {
		long currentTime = ServerTimeUtils.currentServerTime;
		return _invalidated || currentTime >= To;
	}

	public void Invalidate() {
		_invalidated = true;

		// Setting the flag first makes IsActive false and IsExpired true before Deactivate and the
		// inbox message run.
		Deactivate();
		MailMessenger.AddMessageToInbox(new FestivalUpdatedMailMessage(this));
	}

	/// <summary>
	/// Time to the end of the festival
	/// </summary>
	public float EndCountdown() {
		long timeSpan = To - ServerTimeUtils.currentServerTime;
		// Milliseconds left are rounded up to whole seconds, so 1500 ms gives 2, and a time
		// already past gives 0.
		return timeSpan > 0 ? Mathf.Ceil(timeSpan / 1000.0f) : 0;
	}

	/// <summary>
	/// Time to the beginning of the festival
	/// </summary>
	public float StartCountdown() {
		long timeSpan = From - ServerTimeUtils.currentServerTime;
		return timeSpan > 0 ? Mathf.Ceil(timeSpan / 1000.0f) : 0;
	}

	protected void StartCoroutines() {
		// Clearing any running timers first keeps repeated calls from stacking duplicate timers.
		StopCoroutines();

		if (IsExpired()) {
			return;
		}

		// The start timer is only needed before the window opens, but the end timer runs in both
		// cases.
		if (!IsActive()) {
			_timerToBegin = ApplicationContext.CoroutineRunner.Start(TimeToBegin());
		}

		_timerToEnd = ApplicationContext.CoroutineRunner.Start(TimeToEnd());
	}

	protected void StopCoroutines() {
		if (_timerToBegin != null) {
			ApplicationContext.CoroutineRunner.Stop(_timerToBegin);
			_timerToBegin = null;
		}

		if (_timerToEnd != null) {
			ApplicationContext.CoroutineRunner.Stop(_timerToEnd);
			_timerToEnd = null;
		}
	}

	protected virtual IEnumerator TimeToBegin() {
		yield return new WaitForSeconds(StartCountdown());
		MailMessenger.AddMessageToInbox(new FestivalUpdatedMailMessage(this));
	}

	protected virtual IEnumerator TimeToEnd() {
		yield return new WaitForSeconds(EndCountdown());
		Deactivate();
		MailMessenger.AddMessageToInbox(new FestivalUpdatedMailMessage(this));
	}
}
