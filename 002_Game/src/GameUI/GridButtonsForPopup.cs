using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// Popup buttons laid out in a grid: left to right in rows of _columns, rows going down.
	/// </summary>
	public class GridButtonsForPopup : BaseButtonsForPopup
	{
		[SerializeField] private int _columns = 2;
		[SerializeField] private Vector2 _cellSize = new Vector2(300f, 90f);
		[SerializeField] private Vector2 _spacing = new Vector2(20f, 20f);

		private int _count;

		protected override ButtonForPopup InstantiateButton(ButtonForPopupParameters parameters)
		{
			var button = base.InstantiateButton(parameters);
			if (button != null)
			{
				var columns = Mathf.Max(1, _columns);
				var column = _count % columns;
				var row = _count / columns;
				var rect = button.transform as RectTransform;
				if (rect != null)
				{
					rect.anchoredPosition = new Vector2(column * (_cellSize.x + _spacing.x), -row * (_cellSize.y + _spacing.y));
				}
				_count++;
			}
			return button;
		}

		public override void Clear()
		{
			base.Clear();
			_count = 0;
		}
	}
}
