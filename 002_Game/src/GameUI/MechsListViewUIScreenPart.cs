/*
 * Base screen part for browsing a 3D mech list. A Garage3DMechList is bound through AttachMechList
 * and DetachMechList, and it is fed _mechs from UpdateMechsList along with the current selection.
 * Touch input becomes scrolling, snapping and slot clicks, and a timed coroutine tells single
 * clicks from double clicks. Subclasses fill _mechs and react through the virtual hooks.
 * SelectMech stores the chosen mech on the shared UI context and updates the edge arrows.
 */
using System.Collections;
using System.Collections.Generic;
using BattleMechs.Client;
using Game.Core;
using UnityEngine;

namespace GameUI
{	
	public class MechsListViewUIScreenPart : BaseUIScreenPart
	{
		public Garage3DMechListSettings settings;
		protected Garage3DMechList _mechsList3D;
		/// <summary>
		/// Multiplies the drag offset's x into scroll value, in the opposite direction. At the
		/// default of 3, an x offset of 0.1 lowers the scroll value by 0.3.
		/// </summary>
		public float drag3DSpeed = 3f;

		public DragControlEventsPanel touchInput;
		
		public GameObject leftArrowGO;
		public GameObject rightArrowGO;
		protected List<MechFullInfo> _mechs;
		public List<MechFullInfo> Mechs
		{
			get { return _mechs; }
			set { _mechs = value; }
		}

		protected MechFullInfo _selectedMech;
		protected int _selectedMechIndex;
		/// <summary>
		/// Holds the slot that is waiting for a possible second click, or -1 when no click is
		/// pending.
		/// </summary>
		private int _clickedSlot = -1;
		/// <summary>
		/// True while a drag is in progress. Clicks are ignored during that time, so releasing a
		/// drag is not counted as a click.
		/// </summary>
		private bool _dragged;

		private Coroutine _repeatedClickWaiting;

		public virtual void AttachMechList(Garage3DMechList list)
		{
			_mechsList3D = list;
			_mechsList3D.ApplySettings(settings);
			_mechsList3D.scrollValue = 0;
			_mechsList3D.onScrollValueChanged += On3DListScrollValueChanged;
			_mechsList3D.onSnapped += On3DListSnapped;
			_mechsList3D.onStartSnapping += On3DListStartSnapping;
		}
		public virtual void DetachMechList()
		{
			if (_mechsList3D != null)
			{
				_mechsList3D.onScrollValueChanged -= On3DListScrollValueChanged;
				_mechsList3D.onSnapped -= On3DListSnapped;
				_mechsList3D.onStartSnapping -= On3DListStartSnapping;
				_mechsList3D = null;
			}
		}

		protected virtual void SubscribeToComponets()
		{
			if (touchInput != null)
			{
				touchInput.onDrag += OnDrag;
				touchInput.onSwipe += OnSwipe;
				touchInput.onClick += OnClick;
				touchInput.onStartDragging += OnStartDragging;
				touchInput.onFinishDragging += OnFinishDragging;
			}
		}

		protected virtual void UnsubscribeFromComponents()
		{
			if (touchInput != null)
			{
				touchInput.onDrag -= OnDrag;
				touchInput.onSwipe -= OnSwipe;
				touchInput.onClick -= OnClick;
				touchInput.onStartDragging -= OnStartDragging;
				touchInput.onFinishDragging -= OnFinishDragging;
			}
		}

		protected override void OnShowActions()
		{
			SubscribeToComponets();
			
			base.OnShowActions();
			
			Update3DMechsList();
		}

		protected override void OnHideActions()
		{
			UnsubscribeFromComponents();
			if (_mechsList3D != null)
			{
				_mechsList3D.Clear();
			}
			base.OnHideActions();
		}

		protected void OnDisable()
		{
			CancelRepeatedClickWaiting();
		}

		public virtual void Update3DMechsList()
		{
			UpdateMechsList();
			
			// Falls back to the garage's selected mech when this screen has no selection yet.
			if (_selectedMech == null)
			{
				_selectedMech = MenuContext.CoreGameUI.GarageSelectedMech;
			}
			
			if (_mechsList3D != null)
			{
				_mechsList3D.mechs = _mechs;
				if (_selectedMech != null && !string.IsNullOrEmpty(_selectedMech.Id))
				{
					_mechsList3D.SetMechSelected(_selectedMech.Id);
				}
			}
			UpdateArrows();
		}

		protected virtual void UpdateMechsList()
		{
		}

		protected virtual void OnMechSelected()
		{
			UpdateArrows();
		}

		protected virtual void On3DListScrollValueChanged(Garage3DMechList list3D)
		{
		}
		
		protected virtual void On3DListSnapped(Garage3DMechList list3D)
		{
		}
		
		protected virtual void On3DListStartSnapping(Garage3DMechList list3D)
		{
		}


		#region Unsuspend
		public override void Unsuspend()
		{
			base.Unsuspend();
			// Resetting the input and running the drag-finish handler clears any drag left open
			// during suspension and lets the list snap again.
			touchInput.Reset();
			OnFinishDragging();
		}
		#endregion

		#region Input Events
		protected virtual void OnDrag(Vector2 screenPercentOffset)
		{
			if (_mechsList3D != null)
			{
				_mechsList3D.scrollValue -= screenPercentOffset.x * drag3DSpeed;
			}
		}
		
		protected virtual void OnSwipe(Vector2 swipeDirection)
		{
			// A swipe with negative x moves to the next slot. Any other swipe, including one with
			// zero x, moves to the previous slot.
			if (swipeDirection.x < 0)
			{
				SwitchMech(1);
			}
			else
			{
				SwitchMech(-1);
			}
		}
		
		private void OnClick(Vector2 pointerPos)
		{
			if (_mechsList3D == null || _dragged)
				return;

			int selectedSlotIndex = _mechsList3D.GetSelectedSlotIndex(pointerPos);

			if (selectedSlotIndex != -1)
			{
				OnClick(selectedSlotIndex);
			}
		}
		
		protected virtual void OnClick(int slot)
		{
			if (UISoundsController.instance != null)
			{
				UISoundsController.instance.PlaySound(UISounds.Click);
			}
			
			// The first click on a slot starts the wait, and a second click on that slot during
			// the wait becomes a double click. A click on another slot while the wait runs is
			// dropped by LaunchRepeatedClickWaiting.
			if (slot != _clickedSlot)
			{
				LaunchRepeatedClickWaiting(slot);
			}
			else
			{				
				CancelRepeatedClickWaiting();
			
				OnDoubleClick(slot);
			}
		}
			
		protected virtual void OnDoubleClick(int slot)
		{
			_mechsList3D.MakeSlotVisible(slot, false);
		}

		protected virtual void OnSingleClick(int slot)
		{
			_mechsList3D.MakeSlotVisible(slot, false);
		}
		
		protected virtual void OnStartDragging()
		{
			_dragged = true;
			if (_mechsList3D != null)
			{
				_mechsList3D.StopSnap();
			}
			CancelRepeatedClickWaiting();
		}
		
		protected virtual void OnFinishDragging()
		{
			_dragged = false;
			if (_mechsList3D != null)
			{
				_mechsList3D.StartAutoSnap();
			}
		}
		#endregion

		#region Repeated Click

		private void LaunchRepeatedClickWaiting(int slot)
		{
			if (_repeatedClickWaiting != null)
				return;

			_clickedSlot = slot;
			_repeatedClickWaiting = ApplicationContext.CoroutineRunner.Start(RepeatedClickWaitingCoroutine());
		}

		private void CancelRepeatedClickWaiting()
		{
			if (_repeatedClickWaiting != null)
			{
				ApplicationContext.CoroutineRunner.Stop(_repeatedClickWaiting);
				_repeatedClickWaiting = null;
				_clickedSlot = -1;
			}
		}

		private IEnumerator RepeatedClickWaitingCoroutine()
		{
			// The slot is copied before waiting because the fields are reset before OnSingleClick
			// runs.
			var slot = _clickedSlot;
			yield return new WaitForSeconds(UIUtils.DoubleClickTime);
			_repeatedClickWaiting = null;
			_clickedSlot = -1;
			OnSingleClick(slot);
		}

		#endregion

		protected void UpdateArrows()
		{
			if (leftArrowGO != null)
			{
				// Each arrow shows only when a mech lies beyond the selected index on its side.
				// For example, index 0 of 3 mechs shows only the right arrow, and with no mechs
				// the right arrow is hidden.
				leftArrowGO.SetActive(_selectedMechIndex > 0);
			}
			if (rightArrowGO != null)
			{
				rightArrowGO.SetActive(_mechs != null && _selectedMechIndex < _mechs.Count - 1);
			}
		}

		public void SwitchMech(int switchStep)
		{
			SwitchMech(switchStep, false);
		}
		
		public void SwitchMech(int switchStep, bool instant)
		{
			if (_mechsList3D != null)
			{
				// Adding 0.5 before the int cast rounds to the nearest slot for non-negative
				// values. A scroll of 2.4 with step 1 gives (int)3.9 = 3, and a scroll of 2.6
				// gives (int)4.1 = 4.
				int targetSlot = (int)(_mechsList3D.scrollValue + switchStep + 0.5f);
				if (instant)
				{
					_mechsList3D.scrollValue = targetSlot;
					// Only the instant path selects a mech here. It reads the list's snappedIndex
					// after the scroll value has been set.
					SelectMech(_mechsList3D.snappedIndex);
				}
				else
				{
					_mechsList3D.MakeSlotVisible(targetSlot, false);
				}
			}
		}

		protected virtual void SelectMech(int index)
		{
			// A negative index, an index past the end and a null list all leave the selection
			// unchanged.
			if (index < 0)
			{
				return;
			}

			MechFullInfo newMech = null;
			if (_mechs != null && index < _mechs.Count)
			{
				newMech = _mechs[index];
			}
			
			if (newMech != null)
			{
				_selectedMechIndex = index;
				_selectedMech = newMech;
				MenuContext.CoreGameUI.MechListSelectedMech = _selectedMech;
				if (_mechsList3D != null)
				{
					_mechsList3D.SetSlotSelected(_selectedMechIndex);
				}
			
				OnMechSelected();
			}
		}

		protected void MakeSelectedMechVisible(bool instant)
		{
			if (_mechsList3D != null)
			{
				int targetSlot = Mathf.Max(0, _selectedMechIndex);
				_mechsList3D.MakeSlotVisible(targetSlot, instant);
			}
		}
	}
}
