using System;
using UnityEngine;

namespace UI_2._0.Events
{
	/// <summary>
	/// The parts of a banner drawn for each event style: ApplyStyle shows the parts of that style and
	/// hides the others; a style no part has shows the default parts (those with no style id).
	/// </summary>
	public class EventStyleParts : MonoBehaviour
	{
		[Serializable]
		public class StylePart
		{
			public string StyleId;
			public GameObject[] Objects;
		}

		[SerializeField] private StylePart[] _parts = new StylePart[0];

		public void ApplyStyle(string styleId)
		{
			bool known = Array.Exists(_parts, p => !string.IsNullOrEmpty(p.StyleId) && p.StyleId == styleId);
			foreach (var part in _parts)
			{
				bool active = known ? part.StyleId == styleId : string.IsNullOrEmpty(part.StyleId);
				foreach (var obj in part.Objects ?? new GameObject[0])
				{
					if (obj != null)
					{
						obj.SetActive(active);
					}
				}
			}
		}
	}
}
