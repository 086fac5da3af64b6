using Game.Core;
using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// A mech list part that shows the selected mech's info (FillMechInfo) and keeps its selection
	/// while another screen is open: SaveState before leaving, ActivateSavedMode on coming back,
	/// ClearSavedState when the list is left for good.
	/// </summary>
	public class MechInfoListUIScreenPart : MechsListViewUIScreenPart
	{
		/// <summary>
		/// The mech selected when SaveState ran; null when nothing is saved.
		/// </summary>
		private static string _savedMechId;

		protected override void OnMechSelected()
		{
			base.OnMechSelected();
			FillMechInfo(_selectedMech);
		}

		/// <summary>
		/// Shows the mech's info; null when there is no mech to show. The selection's arrows follow it.
		/// </summary>
		protected virtual void FillMechInfo(MechFullInfo mech)
		{
			UpdateArrows();
		}

		/// <summary>
		/// The selected mech again as the garage holds it now (after the server's answer).
		/// </summary>
		protected virtual void UpdateMechInfo()
		{
			if (_selectedMech != null)
				_selectedMech = Player.garage.GetMechInfoById(_selectedMech.Id);
			FillMechInfo(_selectedMech);
		}

		/// <summary>
		/// The list built again from the garage, the selected mech's info with it.
		/// </summary>
		protected virtual void RefreshMechsInfo()
		{
			Update3DMechsList();
			UpdateMechInfo();
		}

		protected virtual void SaveState()
		{
			_savedMechId = _selectedMech != null ? _selectedMech.Id : null;
		}

		protected virtual void ClearSavedState()
		{
			_savedMechId = null;
		}

		/// <summary>
		/// Selects the saved mech, else the garage's selected one, else the first, and brings it to
		/// the centre.
		/// </summary>
		protected virtual void ActivateSavedMode()
		{
			var garageMech = MenuContext.CoreGameUI.GarageSelectedMech;
			var id = _savedMechId ?? (garageMech != null ? garageMech.Id : null);
			var index = _mechs != null ? _mechs.FindIndex(m => m != null && m.Id == id) : -1;
			SelectMech(Mathf.Max(0, index));
			MakeSelectedMechVisible(true);
		}
	}
}
