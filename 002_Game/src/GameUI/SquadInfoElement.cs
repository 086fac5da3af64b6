using System;
using Game.Core;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// One slot of the squad screen (SquadUI_V2): the player's name and what he is in the squad
	/// (leader, member, invited, refused), and for the leader a kick button on the others' slots;
	/// an empty slot shows only its empty look.
	/// </summary>
	public class SquadInfoElement : MonoBehaviour
	{
		[SerializeField] private Text _name;
		[SerializeField] private Text _state;
		[SerializeField] private GameObject _leaderIcon;
		[SerializeField] private Button _kickButton;
		[SerializeField] private GameObject _empty;

		private SquadSlot _slot;
		private Action<SquadSlot> _onKick;

		private void Awake()
		{
			_kickButton.onClick.AddListener(() =>
			{
				if (_slot != null && _onKick != null)
					_onKick(_slot);
			});
		}

		public void Set(SquadSlot slot, Action<SquadSlot> onKick)
		{
			_slot = slot;
			_onKick = onKick;
			_empty.SetActive(false);
			_name.gameObject.SetActive(true);
			_name.text = slot.PlayerProfile != null && slot.PlayerProfile.Player != null ? slot.PlayerProfile.Player.Name : string.Empty;
			_state.text = slot.Type.ToString();
			_leaderIcon.SetActive(slot.IsLeader);
			_kickButton.gameObject.SetActive(!slot.IsLeader && SquadManager.HasActiveSquad && PlayerContext.SquadManager.Squad.IsLeader(Player.id));
		}

		public void SetEmpty()
		{
			_slot = null;
			_onKick = null;
			_empty.SetActive(true);
			_name.gameObject.SetActive(false);
			_state.text = string.Empty;
			_leaderIcon.SetActive(false);
			_kickButton.gameObject.SetActive(false);
		}
	}
}
