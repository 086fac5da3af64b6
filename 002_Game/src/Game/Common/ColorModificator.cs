using UnityEngine;
using UnityEngine.UI;

namespace Game.Common
{
	/// <summary>
	/// Tints the UI graphics of its object and children: each ModColor maps every colour c to
	/// c * multiplier + addition, on top of the tints before it.
	/// </summary>
	public class ColorModificator : MonoBehaviour
	{
		private Graphic[] _graphics;

		/// <summary>
		/// Takes the graphics present at start (or at the first ModColor before it); a subclass
		/// that overrides this calls it first.
		/// </summary>
		protected virtual void Start()
		{
			_graphics = GetComponentsInChildren<Graphic>(true);
		}

		protected void ModColor(Color multiplier, Color addition)
		{
			if (_graphics == null)
				_graphics = GetComponentsInChildren<Graphic>(true);
			for (int i = 0; i < _graphics.Length; i++)
			{
				if (_graphics[i] != null)
					_graphics[i].color = _graphics[i].color * multiplier + addition;
			}
		}

		/// <summary>
		/// Sets the colour of every graphic outright, in place of the tints before it.
		/// </summary>
		protected void SetColor(Color color)
		{
			if (_graphics == null)
				_graphics = GetComponentsInChildren<Graphic>(true);
			for (int i = 0; i < _graphics.Length; i++)
			{
				if (_graphics[i] != null)
					_graphics[i].color = color;
			}
		}
	}
}
