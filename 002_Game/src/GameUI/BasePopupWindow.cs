using System;
using Scripts.Utils;
using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// A popup made as a screen part: shown over the screen, closed by its OK, cancel and close
	/// buttons, each of which runs its bound action first.
	/// </summary>
	public class BasePopupWindow : BaseUIScreenPart
	{
		/// <summary>
		/// A managed popup is destroyed when it closes; an unmanaged one is only hidden and stays
		/// with its creator.
		/// </summary>
		protected bool _isManaged = true;

		private Action _onOk;
		private Action _onCancel;
		private Action _onClose;

		/// <summary>
		/// True when the popup stands over the screen, so it is drawn above its siblings.
		/// </summary>
		public bool IsPopup { get; set; }

		public void Bind(Action onOk, Action onCancel, Action onClose)
		{
			_onOk = onOk;
			_onCancel = onCancel;
			_onClose = onClose;
		}

		public void Show()
		{
			Show(null);
		}

		public override void Show(Action onFinallyShowed)
		{
			if (IsPopup)
			{
				transform.SetAsLastSibling();
			}
			base.Show(onFinallyShowed);
		}

		public void OnOkButtonClick()
		{
			_onOk.SafeInvoke();
			Close();
		}

		public void OnCancelButtonClick()
		{
			_onCancel.SafeInvoke();
			Close();
		}

		public void OnCloseButtonClick()
		{
			_onClose.SafeInvoke();
			Close();
		}

		/// <summary>
		/// Hides the popup; a managed one is destroyed once hidden.
		/// </summary>
		public void Close()
		{
			Hide(() =>
			{
				if (_isManaged)
				{
					Destroy(gameObject);
				}
			});
		}
	}
}
