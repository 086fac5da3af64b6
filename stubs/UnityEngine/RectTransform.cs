// Stands in for Unity's RectTransform: anchors, pivot and size in the parent's rectangle; no layout runs.
using System;

namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		public enum Axis
		{
			Horizontal = 0,
			Vertical = 1
		}

		private Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
		private Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
		private Vector2 m_SizeDelta = new Vector2(100f, 100f);
		private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

		/// <summary>The parent's rectangle in its own space (empty when the parent has none).</summary>
		private Rect ParentRect
		{
			get
			{
				var parentRect = parent as RectTransform;
				return parentRect != null ? parentRect.rect : new Rect(0f, 0f, 0f, 0f);
			}
		}

		/// <summary>The point in the parent's space that anchoredPosition is measured from.</summary>
		private Vector2 AnchorReference
		{
			get
			{
				var p = ParentRect;
				return new Vector2(
					p.x + p.width * (m_AnchorMin.x + (m_AnchorMax.x - m_AnchorMin.x) * m_Pivot.x),
					p.y + p.height * (m_AnchorMin.y + (m_AnchorMax.y - m_AnchorMin.y) * m_Pivot.y));
			}
		}

		/// <summary>The rectangle in this transform's own space, around the pivot.</summary>
		public Rect rect
		{
			get
			{
				var p = ParentRect;
				float width = m_SizeDelta.x + p.width * (m_AnchorMax.x - m_AnchorMin.x);
				float height = m_SizeDelta.y + p.height * (m_AnchorMax.y - m_AnchorMin.y);
				return new Rect(-m_Pivot.x * width, -m_Pivot.y * height, width, height);
			}
		}

		public Vector2 anchorMin
		{
			get { return m_AnchorMin; }
			set { KeepPlace(() => m_AnchorMin = value); }
		}

		public Vector2 anchorMax
		{
			get { return m_AnchorMax; }
			set { KeepPlace(() => m_AnchorMax = value); }
		}

		public Vector2 pivot
		{
			get { return m_Pivot; }
			set { KeepPlace(() => m_Pivot = value); }
		}

		public Vector2 sizeDelta
		{
			get { return m_SizeDelta; }
			set { KeepPlace(() => m_SizeDelta = value); }
		}

		/// <summary>The pivot's position relative to the anchors' reference point.</summary>
		public Vector2 anchoredPosition
		{
			get
			{
				var reference = AnchorReference;
				return new Vector2(localPosition.x - reference.x, localPosition.y - reference.y);
			}
			set
			{
				var reference = AnchorReference;
				localPosition = new Vector3(reference.x + value.x, reference.y + value.y, localPosition.z);
			}
		}

		/// <summary>Makes the rectangle that size along the axis, keeping the anchors.</summary>
		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			var p = ParentRect;
			var delta = m_SizeDelta;
			if (axis == Axis.Horizontal)
				delta.x = size - p.width * (m_AnchorMax.x - m_AnchorMin.x);
			else
				delta.y = size - p.height * (m_AnchorMax.y - m_AnchorMin.y);
			sizeDelta = delta;
		}

		/// <summary>The rectangle's corners in world space: bottom left, top left, top right, bottom right.</summary>
		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			var r = rect;
			fourCornersArray[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0f));
			fourCornersArray[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0f));
			fourCornersArray[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0f));
			fourCornersArray[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0f));
		}

		/// <summary>Changes a rectangle setting while the anchored position stays; a new size is announced to the behaviours.</summary>
		private void KeepPlace(Action change)
		{
			var anchored = anchoredPosition;
			var before = rect;
			change();
			anchoredPosition = anchored;
			if (rect.size != before.size)
				DimensionsChanged();
		}

		private void DimensionsChanged()
		{
			if (gameObject == null)
				return;
			foreach (var component in gameObject.Components.ToArray())
			{
				var behaviour = component as MonoBehaviour;
				if (behaviour != null && behaviour.Awoken)
					EngineLoop.Call(behaviour, "OnRectTransformDimensionsChange");
			}
		}
	}
}
