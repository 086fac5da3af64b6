/*
 * Button that goes Active when pressed. It leaves that state after a delay once released, or, in
 * toggle mode, on the next press. It tracks one pointer at a time in _pointerId, where
 * int.MaxValue means none. OnEnable hooks the PointerDown and PointerUp entries of an EventTrigger
 * on this object or a parent, creating them if missing, so presses there re-press a button that is
 * already Active. The delayed release runs through the update queue, where DoUpdate disengages
 * once _disengageTime passes.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Game.Common;

namespace Game.UI
{
	[Obsolete]
	public class EngagingButton : StatefullUIControl, IUpdatable, IPointerDownHandler, IPointerUpHandler
	{
		[SerializeField]
		private float _disengageDelay;
		[SerializeField]
		private bool _shouldDeactivateImmediate;
		[SerializeField]
		private bool _shouldToggleButton;

		private float _disengageTime;
		protected bool _pressed;
		private int _pointerId;
		private EventTrigger.Entry _onPointerDownEngagedEntry = null;
		private EventTrigger.Entry _onPointerUpEngagedEntry = null;

		protected override void OnEnable()
		{
			_pointerId = int.MaxValue;

			EventTrigger eventTrigger = GetComponentInParent<EventTrigger>();
			if (eventTrigger != null)
			{
				var rList = eventTrigger.triggers;
				// If several entries share an event ID, the last one is used.
				for (int i = 0; i < rList.Count; i++)
				{
				    var entry = rList[i];
					if (entry != null)
					{
						if (entry.eventID == EventTriggerType.PointerDown)
						{
							_onPointerDownEngagedEntry = entry;
						}
						else if (entry.eventID == EventTriggerType.PointerUp)
						{
							_onPointerUpEngagedEntry = entry;
						}
					}
				}

				if (_onPointerDownEngagedEntry == null)
				{
					_onPointerDownEngagedEntry = new EventTrigger.Entry();
					_onPointerDownEngagedEntry.eventID = EventTriggerType.PointerDown;
					rList.Add(_onPointerDownEngagedEntry);
				}

				_onPointerDownEngagedEntry.callback.AddListener(OnPointerDownEngaged);

				if (_onPointerUpEngagedEntry == null)
				{
					_onPointerUpEngagedEntry = new EventTrigger.Entry();
					_onPointerUpEngagedEntry.eventID = EventTriggerType.PointerUp;
					rList.Add(_onPointerUpEngagedEntry);
				}
				
				_onPointerUpEngagedEntry.callback.AddListener(OnPointerUpEngaged);
			}

			base.OnEnable();
		}

		protected override void OnDisable()
		{
			// Clears the press before unhooking, so subclasses see a release.
			if (_pressed)
				OnPressStateChanged(false);

			if (_onPointerDownEngagedEntry != null)
			{
				_onPointerDownEngagedEntry.callback.RemoveListener(OnPointerDownEngaged);
				_onPointerDownEngagedEntry = null;
			}

			if (_onPointerUpEngagedEntry != null)
			{
				_onPointerUpEngagedEntry.callback.RemoveListener(OnPointerUpEngaged);
				_onPointerUpEngagedEntry = null;
			}

			// Removing from the queue cancels any pending delayed disengage.
			UpdateQueue.RemoveFromUpdateQueue(this);
			base.OnDisable();
		}

		private void EngageButton()
		{
			state = UIControlState.Active;
		}

		protected void DisengageButton()
		{
			// A disabled component falls back to Disabled instead of Enabled.
			state = enabled ? UIControlState.Enabled : UIControlState.Disabled;
			if (_pressed)
				OnPressStateChanged(false);
		}

		protected virtual void OnPressStateChanged(bool pressed)
		{
			_pressed = pressed;
		}

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			if (_pointerId == int.MaxValue)
			{
				// A new press cancels a pending delayed disengage.
				UpdateQueue.RemoveFromUpdateQueue(this);
				if (state != UIControlState.Active)
				{
					state = UIControlState.Enabled;
					EngageButton();
				}
				else if (_shouldToggleButton)
				{
					// The toggle-off press returns without taking the pointer, so its release is
					// ignored.
					DisengageButton();
                    return;
				}

				_pointerId = eventData.pointerId;
				if (!_pressed)
					OnPressStateChanged(true);
			}
		}

		public virtual void OnPointerDownEngaged(BaseEventData eventData)
		{
			if (_pointerId == int.MaxValue)
			{
				if (state == UIControlState.Active)
				{
					UpdateQueue.RemoveFromUpdateQueue(this);
					// Requires pointer event data; the cast result is used without a check.
					_pointerId = (eventData as PointerEventData).pointerId;
					if (!_pressed)
						OnPressStateChanged(true);
				}
			}
		}

		public virtual void OnPointerUp(PointerEventData eventData)
		{
			if (_pointerId == eventData.pointerId)
			{
				_pointerId = int.MaxValue;
				// With immediate deactivation the press flag clears on release, while the Active
				// state waits for the delay.
				if (_pressed && _shouldDeactivateImmediate)
					OnPressStateChanged(false);

				if (!_shouldToggleButton)
				{
					// Example: a 0.5 delay and a release at time 10 disengage at the first
					// DoUpdate at or after 10.5.
					_disengageTime = Time.time + _disengageDelay;
					UpdateQueue.AddToUpdateQueue(this);
				}
			}
		}

		private void OnPointerUpEngaged(BaseEventData eventData)
		{
			OnPointerUp(eventData as PointerEventData);
		}


		// IUpdatable implementation
		IUpdatable IUpdatable.next { get; set; }

		IUpdatable IUpdatable.prev { get; set; }

		public void DoUpdate()
		{
			if (_disengageTime <= Time.time)
			{
				DisengageButton();
				UpdateQueue.RemoveFromUpdateQueue(this);
			}
		}
	}
}
