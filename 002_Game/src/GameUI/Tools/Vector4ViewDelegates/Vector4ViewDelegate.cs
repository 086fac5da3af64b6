using UnityEngine;

namespace GameUI.Tools.Vector4ViewDelegates
{
	/// <summary>
	/// A widget that shows a four-component value (a colour, a shader vector ...) in its own way.
	/// </summary>
	public abstract class Vector4ViewDelegate : MonoBehaviour
	{
		public abstract void SetVector4(Vector4 value);
	}
}
