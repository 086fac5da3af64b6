using BattleMechs.Client.Api.V1.Leagues;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// Shows a division's league icon.
	/// </summary>
	public class LeagueIcon : MonoBehaviour
	{
		[SerializeField] private Image _image;
		[SerializeField] private LeagueIconCollection _icons;

		public LeagueIconCollection GetIconCollection()
		{
			return _icons;
		}

		/// <summary>
		/// Leaves the icon as it is when there is no division or no collection to take it from.
		/// </summary>
		public void TrySetDivision(DivisionInfo division)
		{
			if (division == null || _icons == null || _image == null)
			{
				return;
			}
			_image.sprite = _icons.GetIcon(division.League);
		}
	}
}
