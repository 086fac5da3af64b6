using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// Battle HUD colours shared by the widgets: how friends, squad mates and enemies are tinted.
	/// </summary>
	public class BattleUIConfig : ScriptableObject
	{
		[SerializeField] Color _friendColor = new Color(0f, 1f, 0f);
		[SerializeField] Color _squadColor = new Color(0f, 1f, 1f);
		[SerializeField] Color _enemyColor = Color.red;

		public Color FriendColor { get { return _friendColor; } }

		public Color SquadColor { get { return _squadColor; } }

		public Color EnemyColor { get { return _enemyColor; } }
	}
}
