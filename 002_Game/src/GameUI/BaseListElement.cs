using System;
using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// One row of a list, drawn from its BaseListElementData.
	/// </summary>
	public class BaseListElement : MonoBehaviour
	{
		/// <summary>
		/// Shown while the row is the selected one; optional.
		/// </summary>
		[SerializeField] private GameObject _selection;

		/// <summary>
		/// Told when the row is pressed and released (the list hands its presses on); optional.
		/// </summary>
		public Action OnPointerDown;

		public Action OnPointerUp;

		/// <summary>
		/// The data the row was drawn from; a row type keeps its own kind here.
		/// </summary>
		public BaseListElementData ElementData { get; set; }

		protected virtual void Awake()
		{
		}

		protected virtual void Start()
		{
		}

		/// <summary>
		/// Draws the row from its data; each row type draws its own fields.
		/// </summary>
		public virtual void Replicate(BaseListElementData elementData)
		{
		}

		/// <summary>
		/// Told whether the row is odd, for rows that alternate their look; the base keeps its look.
		/// </summary>
		public virtual void SetTransparency(bool odd)
		{
		}

		public virtual void Select()
		{
			SetSelected(true);
		}

		public virtual void UnSelect()
		{
			SetSelected(false);
		}

		/// <summary>
		/// Told the list content's position as it scrolls, for rows that change with it (scale,
		/// fade); the base row stays as it is.
		/// </summary>
		public virtual void OnPositionChanged(Vector2 contentPosition)
		{
		}

		private void SetSelected(bool selected)
		{
			if (_selection != null)
			{
				_selection.SetActive(selected);
			}
		}
	}
}
