using UnityEngine;

namespace GameUI.Tools.BoolViewDelegates
{
	/// <summary>
	/// A widget that shows a bool in its own way (colour, visibility ...).
	/// </summary>
	public abstract class BoolViewDelegate : MonoBehaviour
	{
		public abstract void SetBool(bool value);
	}
}
