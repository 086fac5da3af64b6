/*
 * An inbox slide for a personal message. It shows the message picture as an icon, hidden when the
 * change fails. When the reader first scrolls to the bottom, it sends a single "message-was-read"
 * analytics event.
 */
using Game.Inbox.UI;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace UI.Inbox
{
	public class PersonalMail : YouTubeSlide
	{
		[SerializeField] private ChangeIconById		_icon;
		[SerializeField] private ScrollRect    _scroll;
		bool						_isFullRead;

		/// <summary>
		/// A vertical normalized position of 0 is the bottom in a ScrollRect. If the scrollbar is
		/// not active and enabled, the message never counts as read.
		/// </summary>
		private bool IsScrollEnded => _scroll.verticalScrollbar.isActiveAndEnabled && _scroll.verticalNormalizedPosition <= 0.01;

		protected override void Awake()
		{
			base.Awake();
			_scroll.onValueChanged.MapListener(OnScrollChanged);
		}

		private void OnScrollChanged(Vector2 scroll)
		{
			if (!_isFullRead && IsScrollEnded)
			{
				// The flag is set before the event is sent, so each slide instance reports once.
				_isFullRead = true;
				AnalyticsUtils.NewsInternalTransition("message-was-read", News.Id, 0);
			}
		}

		protected override void UpdateRelatedIcon()
		{
			var success = ChangeIconById.Change(News.Picture, _icon.gameObject);
			_icon.TrySetActive(success);
		}

		protected override void OnDestroy()
		{
			this.DisposeBy();
			base.OnDestroy();
		}
	}
}
