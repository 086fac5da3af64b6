// Stands in for Unity's UI Image: keeps its sprite, override sprite and fill amount; nothing is drawn.
using System;

namespace UnityEngine.UI
{
	public class Image : MaskableGraphic
	{
		[SerializeField]
		private Sprite _sprite;
		[NonSerialized]
		private Sprite _overrideSprite;
		[SerializeField]
		private float _fillAmount = 1f;

		public Sprite sprite
		{
			get { return _sprite; }
			set { _sprite = value; }
		}

		/// <summary>The sprite shown instead of sprite while set; reads as sprite when unset.</summary>
		public Sprite overrideSprite
		{
			get { return _overrideSprite != null ? _overrideSprite : _sprite; }
			set { _overrideSprite = value; }
		}

		/// <summary>How much of a filled image shows, kept in 0..1.</summary>
		public float fillAmount
		{
			get { return _fillAmount; }
			set { _fillAmount = Mathf.Clamp01(value); }
		}
	}
}
