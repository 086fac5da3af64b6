// Stands in for Unity's UI layout components (layout groups, LayoutElement, ContentSizeFitter, AspectRatioFitter, LayoutRebuilder): they keep their settings; nothing is laid out.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class LayoutGroup : UIBehaviour
	{
		[SerializeField]
		private RectOffset _padding = new RectOffset();

		public RectOffset padding
		{
			get { return _padding; }
			set { _padding = value; }
		}
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		[SerializeField]
		private float _spacing;

		/// <summary>Gap between the children along the layout's axis.</summary>
		public float spacing
		{
			get { return _spacing; }
			set { _spacing = value; }
		}
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}

	public class LayoutElement : UIBehaviour
	{
		[SerializeField]
		private float _minWidth = -1f;
		[SerializeField]
		private float _minHeight = -1f;

		/// <summary>Least width the layout gives the element; -1: not set.</summary>
		public float minWidth
		{
			get { return _minWidth; }
			set { _minWidth = value; }
		}

		/// <summary>Least height the layout gives the element; -1: not set.</summary>
		public float minHeight
		{
			get { return _minHeight; }
			set { _minHeight = value; }
		}
	}

	public class ContentSizeFitter : UIBehaviour
	{
	}

	public class AspectRatioFitter : UIBehaviour
	{
		public enum AspectMode
		{
			None,
			WidthControlsHeight,
			HeightControlsWidth,
			FitInParent,
			EnvelopeParent
		}

		[SerializeField]
		private AspectMode _aspectMode;
		[SerializeField]
		private float _aspectRatio = 1f;

		public AspectMode aspectMode
		{
			get { return _aspectMode; }
			set { _aspectMode = value; }
		}

		/// <summary>Width divided by height.</summary>
		public float aspectRatio
		{
			get { return _aspectRatio; }
			set { _aspectRatio = value; }
		}
	}

	public static class LayoutRebuilder
	{
		/// <summary>Lays out the rect and its children at once; the stand-in lays nothing out, so sizes stay as set.</summary>
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
		{
		}
	}
}
