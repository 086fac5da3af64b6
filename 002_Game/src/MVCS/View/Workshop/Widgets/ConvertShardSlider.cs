using System;
using Solvovel.App.Components.Links;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using GameUI;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.Workshop.Widgets
{
	/// <summary>
	/// The conversion screen's middle: a slider ("#slider", a ratio 0..1) choosing how many shards
	/// to convert, or, while a conversion runs, a bar ("#timer": "#time" left and "#progress") that
	/// counts down to its ready time.
	/// </summary>
	public class ConvertShardSlider : LinkNode, IDisposable
	{
		private Coroutine _timerRoutine;
		private long _startTime;
		private long _readyTime;

		private Slider Slider { get { return GetComponent<Slider>("#slider"); } }
		private GameObject Timer { get { return GetGameObject("#timer"); } }
		private Text Time { get { return GetComponent<Text>("#timer#time"); } }
		private Slider Progress { get { return GetComponent<Slider>("#timer#progress"); } }

		/// <summary>
		/// The player's slider moves go to the handler until the owner is disposed.
		/// </summary>
		public void Setup(Action<float> onChanged, object owner)
		{
			Slider.minValue = 0;
			Slider.maxValue = 1;
			Slider.onValueChanged.MapListener(value =>
			{
				if (Slider.interactable)
					onChanged(value);
			}).DisposeWith(owner);
			this.DisposeWith(owner);
		}

		public void SetSliderMode()
		{
			ShowSlider(true);
			Slider.interactable = true;
		}

		/// <summary>
		/// Shows the slider at the ratio, not to be moved.
		/// </summary>
		public void SetInactiveSliderMode(float ratio)
		{
			ShowSlider(true);
			Slider.interactable = false;
			Slider.value = ratio;
		}

		public void UpdateSliderValue(float ratio)
		{
			Slider.value = ratio;
		}

		public void SetBarMode()
		{
			ShowSlider(false);
		}

		/// <summary>
		/// Counts down to the ready time (server time, milliseconds) and then calls onDone; the
		/// owner's disposal stops it (Setup ties the slider to it).
		/// </summary>
		public void SetupTimer(long startTime, long readyTime, Action onDone, object owner)
		{
			_startTime = startTime;
			_readyTime = readyTime;
			TimerUtils.UpdateUntil(ref _timerRoutine, readyTime, UpdateTimer, () =>
			{
				_timerRoutine = null;
				onDone();
			});
		}

		public void Disable()
		{
			StopTimer();
			ShowSlider(true);
			Slider.interactable = false;
		}

		private void UpdateTimer(long secondsLeft)
		{
			Time.TrySetText(UIUtils.GetStringForSeconds(secondsLeft));
			var duration = _readyTime - _startTime;
			if (Progress != null && duration > 0)
			{
				Progress.maxValue = duration;
				Progress.value = Mathf.Clamp(ServerTimeUtils.currentServerTime - _startTime, 0, duration);
			}
		}

		private void ShowSlider(bool slider)
		{
			if (slider)
				StopTimer();
			Slider.TrySetActive(slider);
			Timer.TrySetActive(!slider);
		}

		private void StopTimer()
		{
			_timerRoutine.TryStop();
			_timerRoutine = null;
		}

		public void Dispose()
		{
			StopTimer();
		}
	}
}
