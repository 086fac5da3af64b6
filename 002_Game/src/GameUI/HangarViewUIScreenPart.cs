using System.Collections.Generic;
using Game.Core;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// The hangar's view of the player's mechs ("UI/ScreenParts/HangarViewAndButtons"): the active
	/// preset's mechs in their hangar slots, the selected one named with its level, and the buttons
	/// that switch to the next and previous mech. The selected mech is the garage's
	/// (CoreGameUI.GarageSelectedMech), so the other screens open on it. Its transition buttons are
	/// the server's: each is named after the button settings it shows (InternalButtonService).
	/// </summary>
	public class HangarViewUIScreenPart : MechsListViewUIScreenPart
	{
		[SerializeField]
		private Garage3DMechList _mechs3D;

		[SerializeField]
		private Text _mechName;

		[SerializeField]
		private Text _mechLevel;

		[SerializeField]
		private Button _nextMechButton;

		[SerializeField]
		private Button _prevMechButton;

		[SerializeField]
		private List<InternalTransitionButton> _transitionButtons = new List<InternalTransitionButton>();

		private Hangar.HangarButtonService _hangarButtons;

		protected override void Awake()
		{
			base.Awake();
			if (_mechs3D != null)
				AttachMechList(_mechs3D);
			if (_nextMechButton != null)
				_nextMechButton.onClick.AddListener(OnNextMechClick);
			if (_prevMechButton != null)
				_prevMechButton.onClick.AddListener(OnPrevMechClick);
		}

		protected override void OnDestroy()
		{
			if (_hangarButtons != null)
			{
				_hangarButtons.ButtonChanged -= SetupTransitionButtons;
				ClanController.SettingsFetched -= SetupTransitionButtons;
			}
			DetachMechList();
			base.OnDestroy();
		}

		protected override void OnShowActions()
		{
			base.OnShowActions();
			// The garage's selected mech stays selected; with none (or one no longer in a slot),
			// the first mech.
			var selected = MenuContext.CoreGameUI.GarageSelectedMech;
			var index = selected != null ? _mechs.FindIndex(m => m.Id == selected.Id) : -1;
			SelectMech(Mathf.Max(0, index));
			if (_selectedMech == null)
				FillMechInfo(null);
			MakeSelectedMechVisible(true);
			// The hangar's buttons change as the player, the happenings, the buffs and the clan rules load.
			if (_hangarButtons == null && MenuContext.ZenjectContainer != null)
			{
				_hangarButtons = MenuContext.ZenjectContainer.Resolve<Hangar.HangarButtonService>();
				_hangarButtons.ButtonChanged += SetupTransitionButtons;
				ClanController.SettingsFetched += SetupTransitionButtons;
			}
			SetupTransitionButtons();
		}

		/// <summary>
		/// Each transition button shows the server's settings of its name, hidden while its place
		/// isn't open.
		/// </summary>
		private void SetupTransitionButtons()
		{
			foreach (var button in _transitionButtons)
			{
				if (button != null)
					button.SetupData(button.name);
			}
		}

		public void OnNextMechClick()
		{
			SwitchTo(_selectedMechIndex + 1);
		}

		public void OnPrevMechClick()
		{
			SwitchTo(_selectedMechIndex - 1);
		}

		/// <summary>
		/// Selects the mech at the index, if there is one there, and brings it to the centre.
		/// </summary>
		private void SwitchTo(int index)
		{
			if (_mechs == null || index < 0 || index >= _mechs.Count)
				return;
			SelectMech(index);
			MakeSelectedMechVisible(false);
		}

		protected override void UpdateMechsList()
		{
			_mechs = MenuContext.GaragePresetsService.GetPresetMechs(true);
		}

		protected override void On3DListSnapped(Garage3DMechList list3D)
		{
			// A drag or swipe ends on a slot: that mech is the selected one.
			SelectMech(list3D.snappedIndex);
		}

		protected override void OnMechSelected()
		{
			base.OnMechSelected();
			MenuContext.CoreGameUI.GarageSelectedMech = _selectedMech;
			FillMechInfo(_selectedMech);
		}

		private void FillMechInfo(MechFullInfo mech)
		{
			if (_mechName != null)
				_mechName.text = mech != null ? mech.Name : string.Empty;
			if (_mechLevel != null)
				_mechLevel.text = mech != null ? mech.Level.ToString() : string.Empty;
		}
	}
}
