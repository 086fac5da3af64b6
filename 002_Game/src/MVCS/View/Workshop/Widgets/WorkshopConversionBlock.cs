/*
 * Shows a conversion slot either as ready, with the amount to collect, or in progress, with a
 * timer widget. Setup picks the state by comparing the slot's ready time with the current server
 * time. In progress mode the timer's OnTimer signal switches the block to the ready state.
 * Clicking anywhere on the block dispatches GoToConversionScreen.
 */
using Game.Localization;
using Solvovel.App.Components.Links;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using System;
using Solvovel.App.Utils.DisposableManagement;

namespace MVCS.View.Workshop.Widgets
{
	public class WorkshopConversionBlock : LinkNode, IDisposable
	{
		/// <summary>
		/// An amount of 5 is shown as "+5".
		/// </summary>
		private const string FormatReadyStateAmount = "+{0}";

		public readonly Signal GoToConversionScreen = new Signal();

		private MVCS.Model.WorkshopSlotData _slot;
		private Coroutine _timerRoutine;
		private IDisposable _clickListener;

		private GameObject ProgressState { get { return GetGameObject("#progressState"); } }
		private GameObject ReadyState { get { return GetGameObject("#readyState"); } }
		private Text ReadyStateAmount { get { return GetComponent<Text>("#readyState#value"); } }
		private Button GoToConversionButton { get { return GetComponent<Button>(string.Empty); } }
		private TimerWithProgressWidget Timer { get { return RequireLinks<TimerWithProgressWidget>("#progressState"); } }

		/// <summary>
		/// The first call adds the click listener, released only when this block is disposed. A null
		/// slot leaves both states as they were.
		/// </summary>
		public void Setup(MVCS.Model.WorkshopSlotData slot)
		{
			_slot = slot;
			if (_clickListener == null)
			{
				_clickListener = GoToConversionButton.onClick.MapListener(GoToConversionScreen.Dispatch).DisposeWith(this);
			}
			if (_slot != null)
			{
				// The comparison is strict, so a slot whose ready time equals the server time is
				// still shown in progress.
				if (slot.ReadyTime < ServerTimeUtils.currentServerTime)
				{
					SetupReadyMode();
				}
				else
				{
					SetupProgressMode();
				}
			}
		}

		private void SetupReadyMode()
		{
			ReadyState.SetActive(true);
			ProgressState.SetActive(false);
			ReadyStateAmount.text = string.Format(FormatReadyStateAmount, _slot.Amount.ToString());
		}

		private void SetupProgressMode()
		{
			ReadyState.SetActive(false);
			ProgressState.SetActive(true);
			// The timer listener and the timer itself are bound to this block, so both are
			// released when Dispose runs.
			Timer.OnTimer.MapListener(SetupReadyMode).DisposeWith(this);
			Timer.Setup(_slot);
			Timer.DisposeWith(this);
		}
	    
        public void Dispose()
        {
            this.DisposeBy();
        }
	    
	}
}
