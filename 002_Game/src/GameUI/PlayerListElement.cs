using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// A row of the squad and duel player lists (PlayerList): the player's name and level, and the
	/// invite button, which turns into the waiting mark once he is invited.
	/// </summary>
	public class PlayerListElement : BaseListElement
	{
		[SerializeField] private Text _nameLabel;
		[SerializeField] private Text _levelLabel;
		[SerializeField] private Button _inviteButton;
		[SerializeField] private GameObject _waitingIcon;

		private BasePlayerListElementData _data;

		protected override void Awake()
		{
			base.Awake();
			_inviteButton.onClick.AddListener(OnInviteClick);
		}

		public override void Replicate(BaseListElementData elementData)
		{
			_data = (BasePlayerListElementData)elementData;
			ElementData = _data;
			_nameLabel.text = _data.Player.Name;
			_levelLabel.text = _data.Player.Level.ToString();
			_inviteButton.gameObject.SetActive(!_data.Invited);
			_waitingIcon.SetActive(_data.Invited);
		}

		private void OnInviteClick()
		{
			if (_data != null && !_data.Invited && _data.OnInvite != null)
				_data.OnInvite(_data);
		}
	}
}
