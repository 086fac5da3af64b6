using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// Row for one squad member in the leadership popup: the member's name and level, and a toggle
	/// that marks the member chosen. The first row starts chosen.
	/// </summary>
	public class ChangeSquadLeadershipListElement : MonoBehaviour
	{
		[SerializeField]
		private Toggle _toggle;

		[SerializeField]
		private Text _name;

		[SerializeField]
		private Text _level;

		public SquadSlot SquadSlot { get; private set; }

		public bool SelectionState
		{
			get { return _toggle.isOn; }
		}

		public void SetUpSlot(SquadSlot slot, int index)
		{
			SquadSlot = slot;
			_toggle.isOn = index == 0;
			if (slot.PlayerProfile != null && slot.PlayerProfile.Player != null)
			{
				_name.text = slot.PlayerProfile.Player.Name;
				_level.text = slot.PlayerProfile.Player.Level.ToString();
			}
		}
	}
}
