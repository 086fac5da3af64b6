using System;
using MVCS.Model;
using Solvovel.App.Components.Links;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils;
using Solvovel.App.Utils.Extensions;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.Workshop.Widgets
{
	/// <summary>
	/// Counts a slot down to its ReadyTime: the seconds left in "#time" and the part of the run done
	/// (from StartTime) in "#progress"; OnTimer fires once the slot is ready.
	/// </summary>
	public class TimerWithProgressWidget : LinkNode, IDisposable
	{
		public readonly Signal OnTimer = new Signal();

		private Text Time { get { return GetComponent<Text>("#time"); } }
		private Slider Progress { get { return GetComponent<Slider>("#progress"); } }

		private Coroutine _timerRoutine;
		private WorkshopSlotData _slot;

		public void Setup(WorkshopSlotData slot)
		{
			_slot = slot;
			TimerUtils.UpdateUntil(ref _timerRoutine, slot.ReadyTime, UpdateTimer, TimerCompleteHandler);
		}

		private void UpdateTimer(long secondsLeft)
		{
			Time.TrySetText(UIUtils.GetStringForSeconds(secondsLeft));
			var duration = _slot.ReadyTime - _slot.StartTime;
			if (Progress != null && duration > 0)
			{
				Progress.maxValue = duration;
				Progress.value = Mathf.Clamp(ServerTimeUtils.currentServerTime - _slot.StartTime, 0, duration);
			}
		}

		private void TimerCompleteHandler()
		{
			_timerRoutine = null;
			OnTimer.Dispatch();
		}

		public void StopTimer()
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
