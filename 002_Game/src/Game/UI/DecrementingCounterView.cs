/*
 * Counts a value down to zero in a coroutine on the application's coroutine runner, showing the
 * value rounded up after each frame. It reports start, stop and finish both to overridable hooks
 * and to assignable callbacks.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Game.Common;
using Game.Core;
using Scripts.Utils;

namespace Game.UI
{
	public class DecrementingCounterView : MonoBehaviour
	{
		[SerializeField]
		private float _value;
		[SerializeField]
		private Text _text;

		private Coroutine _countdownCoroutine;

		public Action OnCountdownStarted { get; set; }
		public Action OnCountdownStopped { get; set; }
		public Action OnCountdownFinished { get; set; }

		public float Value
		{
			get { return _value; }
			set
			{
				// Negative input is clamped to 0, and an unchanged value does nothing.
				value = Mathf.Max(value, 0.0f);
				if (_value != value)
				{
					_value = value;
					if (_value > 0)
					{
						// A positive value while already counting only changes what the running
						// coroutine reads.
						if (!Counting)
							StartCountdown();
					}
					else
					{
						// Setting 0 fires the stop hooks even if no countdown was running.
						StopCountdown();
					}
				}
			}
		}

		public bool Counting
		{
			get { return (_countdownCoroutine != null); }
		}

		protected virtual void Awake()
		{
			if (_value < 0)
			{
				_value = 0;
			}
			else if (_value > 0)
			{
				StartCountdown();
			}
		}

		protected virtual void OnDestroy()
		{
			if (Counting)
				StopCountdown();
		}

		protected void Show()
		{
			gameObject.SetActive(true);
		}

		protected void Hide()
		{
			gameObject.SetActive(false);
		}

		protected virtual string Stringify(int count)
		{
			return count.ToString();
		}

		private void StartCountdown()
		{
			_countdownCoroutine = ApplicationContext.CoroutineRunner.Start(CountdownCoroutine());
			CountdownStarted();
			OnCountdownStarted.SafeInvoke();
		}

		private void StopCountdown()
		{
			// When the runner is null, Stop is skipped, but the field and callbacks still reset.
			if(ApplicationContext.CoroutineRunner != null)
				ApplicationContext.CoroutineRunner.Stop(_countdownCoroutine);
			_countdownCoroutine = null;
			CountdownStopped();
			OnCountdownStopped.SafeInvoke();
		}

		private void UpdateText()
		{
			// Rounds up, so 2.3 shows 3 and 0.01 shows 1.
			_text.text = Stringify(Mathf.CeilToInt(Value));
		}

		protected virtual void CountdownStarted()
		{
		}

		protected virtual void CountdownStopped()
		{
		}

		protected virtual void CountdownFinished()
		{
		}

		private IEnumerator CountdownCoroutine()
		{
			// Waits for the end of each frame before subtracting that frame's delta, clamped at 0.
			var wait = new WaitForEndOfFrame();

			UpdateText();

			do
			{
				yield return wait;
				_value = Mathf.Max(_value - Time.deltaTime, 0.0f);
				UpdateText();
			}
			while (_value > 0.0f);

			// A natural end clears the handle and fires the finish hooks, not the stop hooks.
			_countdownCoroutine = null;
			CountdownFinished();
			OnCountdownFinished.SafeInvoke();
		}
	}
}
