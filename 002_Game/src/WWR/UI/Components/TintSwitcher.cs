using System;
using UnityEngine;
using UnityEngine.UI;

namespace WWR.UI.Components
{
	/// <summary>
	/// Colours the graphic on its object with one of its named tints (a buff kind, a state such as
	/// "selected").
	/// </summary>
	public class TintSwitcher : MonoBehaviour
	{
		[Serializable]
		public class Tint
		{
			public string Name;
			public Color Color = Color.white;
		}

		[SerializeField]
		private Graphic _target;

		[SerializeField]
		private Tint[] _tints = new Tint[0];

		/// <summary>
		/// Applies the tint with the name; when there is none, the tint named fallback; when that is
		/// missing too, the colour stays as it is.
		/// </summary>
		public void SetTint(string tintName, string fallback = null)
		{
			var tint = Find(tintName) ?? Find(fallback);
			if (tint == null)
				return;
			var target = _target != null ? _target : GetComponent<Graphic>();
			if (target != null)
				target.color = tint.Color;
		}

		private Tint Find(string tintName)
		{
			if (tintName == null)
				return null;
			foreach (var tint in _tints)
				if (tint != null && string.Equals(tint.Name, tintName, StringComparison.OrdinalIgnoreCase))
					return tint;
			return null;
		}
	}
}
