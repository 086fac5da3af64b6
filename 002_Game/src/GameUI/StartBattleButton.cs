using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// The squad and duel screens' to-battle button: the leader gets the button, usable once his
	/// side may start; a member gets the label that he waits for the leader.
	/// </summary>
	public class StartBattleButton : MonoBehaviour
	{
		[SerializeField] private Button _button;
		[SerializeField] private GameObject _waitingForLeader;

		public void OnMembershipStateChanged(bool isLeader)
		{
			OnSateChanged(isLeader, isLeader);
		}

		public void OnSateChanged(bool isLeader, bool canStart = false)
		{
			_button.gameObject.SetActive(isLeader);
			_button.interactable = canStart;
			_waitingForLeader.SetActive(!isLeader);
		}
	}
}
