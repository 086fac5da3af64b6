using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// The post-combat premium button's countdown: while enabled, its text shows the premium's rest
	/// time.
	/// </summary>
	[RequireComponent(typeof(Text))]
	public class TimerPostCombat : MonoBehaviour
	{
		private Text _text;

		private void Awake()
		{
			_text = GetComponent<Text>();
		}

		private void Update()
		{
			_text.text = UIUtils.GetStringForSeconds(Player.premiumRestTime, true);
		}
	}
}
