using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.PostCombat
{
	/// <summary>
	/// A free-for-all place badge: the object of the place is shown (first, second, third ...)
	/// beside the frag count; places beyond the list show none.
	/// </summary>
	public class FreeForAllCrown : MonoBehaviour
	{
		[SerializeField] GameObject[] _placeObjects;
		[SerializeField] Text _fragsText;

		/// <summary>
		/// Place 1 is the leader.
		/// </summary>
		public void SetPlace(int place, int frags)
		{
			for (var i = 0; i < _placeObjects.Length; i++)
			{
				_placeObjects[i].SetActive(i == place - 1);
			}
			if (_fragsText != null)
			{
				_fragsText.text = frags.ToString();
			}
		}
	}
}
