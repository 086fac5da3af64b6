/*
 * Shows compensation items in a horizontal scroll with arrows. Scrolling and arrows are on only
 * when the count exceeds _maxVisibleItems. Each arrow shows only while the view is more than
 * ScrollThreshold away from its end.
 */
using System.Collections.Generic;
using BattleMechs.Client.Message.Gacha.Reward;
using GameUI.UI_3._0.Components;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using Solvovel.BM.Analytics;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace UI_2._0.Popups.Compensation
{
	public class ContentListWidget : Presenter
	{
		[SerializeField, Required]
		ContentItemDataGroup _rewardItems;

		[SerializeField, Required]
		GameObject _leftArrow;
		[SerializeField, Required]
		GameObject _rightArrow;

		[SerializeField, Required]
		ScrollRect _scroll;

		[Title("Сколько компенсируемых предметов влезает до появления стрелок")]
		[SerializeField]
		int _maxVisibleItems = 5;

		const float ScrollThreshold = 0.05f;

		int _numItems;

		protected override void OnRegister()
		{
			base.OnRegister();
			_scroll.onValueChanged.MapListener(_ => UpdateArrows());
		}

		public void SetData(List<ContentItemInfo> data)
		{
			_numItems						= data.Count;
			_rewardItems.SetData(data);
			_scroll.horizontalNormalizedPosition = 0f;
			// With the default of 5, five items fit and nothing scrolls, while six items enable
			// scrolling and the right arrow.
			_scroll.enabled					= _numItems > _maxVisibleItems;

			UpdateArrows();
		}


		public void MoveScroll(int positionDelta)
		{
			// The step is 1/(_numItems × positionDelta), clamped to [0,1]. With 10 items, a delta
			// of 1 moves +0.1 and a delta of -1 moves -0.1.
			var targetPos					= _scroll.horizontalNormalizedPosition + (1f / (_numItems * positionDelta));
			_scroll.horizontalNormalizedPosition= Mathf.Clamp(targetPos, 0, 1);
		}


		private void UpdateArrows()
		{
			bool scrollingNeeded		= _numItems > _maxVisibleItems;
			// The left arrow shows above 0.05 and the right arrow below 0.95, so neither shows
			// near its own end.
			_leftArrow.TrySetActive(scrollingNeeded && _scroll.horizontalNormalizedPosition > ScrollThreshold);
			_rightArrow.TrySetActive(scrollingNeeded && _scroll.horizontalNormalizedPosition < (1 - ScrollThreshold));
		}

		protected override void OnRemove()
		{
			base.OnRemove();
			this.DisposeBy();
		}
	}
}
