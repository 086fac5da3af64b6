using System;
using System.Collections.Generic;
using Game.Core;
using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// The garage's row of 3D mechs, one slot each, scrolled by a value in slots (0 is the first
	/// slot centred). A scroll left between slots snaps to the nearest one, or to the slot asked for.
	/// </summary>
	public class Garage3DMechList : MonoBehaviour
	{
		[SerializeField] private Transform _slotsRoot;

		private readonly List<GameObject> _slots = new List<GameObject>();
		private Garage3DMechListSettings _settings = new Garage3DMechListSettings();
		private List<MechFullInfo> _mechs;
		private float _scrollValue;
		private float? _snapTarget;
		private int _selectedSlot = -1;

		public event Action<Garage3DMechList> onScrollValueChanged;
		public event Action<Garage3DMechList> onStartSnapping;
		public event Action<Garage3DMechList> onSnapped;

		private Transform SlotsRoot => _slotsRoot != null ? _slotsRoot : transform;

		/// <summary>
		/// Setting the mechs rebuilds the slots, each with its mech.
		/// </summary>
		public List<MechFullInfo> mechs
		{
			get { return _mechs; }
			set
			{
				Clear();
				_mechs = value;
				if (_mechs == null)
				{
					return;
				}
				for (int i = 0; i < _mechs.Count; i++)
				{
					_slots.Add(MakeSlot(i, _mechs[i]));
				}
				scrollValue = _scrollValue;
			}
		}

		/// <summary>
		/// Kept within the slots there are; moves the row so this slot position is centred.
		/// </summary>
		public float scrollValue
		{
			get { return _scrollValue; }
			set
			{
				_scrollValue = Mathf.Clamp(value, 0f, Mathf.Max(0, _slots.Count - 1));
				SlotsRoot.localPosition = new Vector3(-_scrollValue * _settings.SlotSpacing, 0f, 0f);
				if (onScrollValueChanged != null)
				{
					onScrollValueChanged(this);
				}
			}
		}

		public int snappedIndex => Mathf.RoundToInt(_scrollValue);

		public void ApplySettings(Garage3DMechListSettings settings)
		{
			if (settings != null)
			{
				_settings = settings;
			}
		}

		/// <summary>
		/// Brings the slot to the centre, at once or by snapping to it.
		/// </summary>
		public void MakeSlotVisible(int slot, bool instant)
		{
			if (_slots.Count == 0)
			{
				return;
			}
			slot = Mathf.Clamp(slot, 0, _slots.Count - 1);
			if (instant)
			{
				_snapTarget = null;
				scrollValue = slot;
				if (onSnapped != null)
				{
					onSnapped(this);
				}
				return;
			}
			_snapTarget = slot;
			if (onStartSnapping != null)
			{
				onStartSnapping(this);
			}
		}

		/// <summary>
		/// Stops a snap under way, e.g. while the player drags the row.
		/// </summary>
		public void StopSnap()
		{
			_snapTarget = null;
		}

		/// <summary>
		/// Snaps to the slot nearest the current scroll.
		/// </summary>
		public void StartAutoSnap()
		{
			MakeSlotVisible(snappedIndex, false);
		}

		public void SetSlotSelected(int slot)
		{
			_selectedSlot = slot;
		}

		public void SetMechSelected(string mechId)
		{
			SetSlotSelected(_mechs != null ? _mechs.FindIndex(x => x != null && x.Id == mechId) : -1);
		}

		public void SelectMechAndSnap(string mechId)
		{
			SetMechSelected(mechId);
			if (_selectedSlot >= 0)
			{
				MakeSlotVisible(_selectedSlot, false);
			}
		}

		/// <summary>
		/// The slot shown under a screen point: the screen width shows VisibleSlots slots around the
		/// centred one; -1 where there is no slot.
		/// </summary>
		public int GetSelectedSlotIndex(Vector2 screenPosition)
		{
			var offset = (screenPosition.x / Screen.width - 0.5f) * _settings.VisibleSlots;
			var slot = Mathf.RoundToInt(_scrollValue + offset);
			return slot >= 0 && slot < _slots.Count ? slot : -1;
		}

		/// <summary>
		/// Destroys the slots and their mechs.
		/// </summary>
		public void Clear()
		{
			foreach (var slot in _slots)
			{
				// The slot's one child is its mech, kept for the next list.
				if (slot.transform.childCount > 0)
				{
					MechsInstancesCache.instance.GiveBack(slot.transform.GetChild(0));
				}
				Destroy(slot);
			}
			_slots.Clear();
			_mechs = null;
			_snapTarget = null;
			_selectedSlot = -1;
		}

		private GameObject MakeSlot(int index, MechFullInfo info)
		{
			var slot = new GameObject("Slot" + index);
			slot.transform.SetParent(SlotsRoot, false);
			slot.transform.localPosition = new Vector3(index * _settings.SlotSpacing, 0f, 0f);
			// An empty hangar slot (a null mech) stays an empty slot.
			var mech = info != null ? MechsInstancesCache.instance.Take(info) : null;
			if (mech != null)
			{
				mech.transform.SetParent(slot.transform, false);
			}
			return slot;
		}

		private void Update()
		{
			if (!_snapTarget.HasValue)
			{
				return;
			}
			var target = _snapTarget.Value;
			var step = _settings.SnapSpeed * Time.deltaTime;
			var delta = target - _scrollValue;
			scrollValue = Mathf.Abs(delta) <= step ? target : _scrollValue + Mathf.Sign(delta) * step;
			if (Mathf.Approximately(_scrollValue, target))
			{
				_snapTarget = null;
				if (onSnapped != null)
				{
					onSnapped(this);
				}
			}
		}
	}
}
