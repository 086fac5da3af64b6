using System;
using Game.Localization;
using Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// The common message popup: a caption, a text, a row of buttons built from
	/// UniversalPopupParameters and a hide button. Any button hides the popup unless its parameters
	/// say otherwise.
	/// </summary>
	public class UniversalPopup : Window
	{
		private const string DefaultPrefabPath = "UI/Popups/UniversalPopup";
		protected const string OkTag = "OK";
		protected const string CancelTag = "CANCEL";

		[SerializeField]
		private Text _captionText;

		[SerializeField]
		private Text _infoText;

		[SerializeField]
		private HorizontalButtonsForPopup _buttonsContainer;

		[SerializeField]
		protected GameObject _hideButton;

		private Action _onHideAction;

		/// <summary>
		/// A Cancel button that only hides the popup.
		/// </summary>
		public static ButtonForPopupParameters DefaultCancelButton
		{
			get
			{
				return new ButtonForPopupParameters
				{
					Text = Localization.GetText(CancelTag, true),
					Sound = UISounds.Cancel,
				};
			}
		}

		public HorizontalButtonsForPopup ButtonsContainer
		{
			get { return _buttonsContainer; }
		}

		public string CaptionText
		{
			get { return _captionText != null ? _captionText.text : string.Empty; }
			set { UIUtils.SetValueToText(_captionText, value); }
		}

		public string InfoText
		{
			get { return _infoText != null ? _infoText.text : string.Empty; }
			set { UIUtils.SetValueToText(_infoText, value); }
		}

		public static UniversalPopup Create(UniversalPopupParameters parameters)
		{
			return Create(parameters, DefaultPrefabPath);
		}

		/// <summary>
		/// Builds the popup of the prefab at prefabPath from the parameters.
		/// </summary>
		public static UniversalPopup Create(UniversalPopupParameters parameters, string prefabPath)
		{
			var popup = UIUtils.InstantinateElement(prefabPath).GetComponent<UniversalPopup>();
			popup.Setup(parameters);
			return popup;
		}

		public static UniversalPopup CreateSimple(string text)
		{
			return CreateSimple(string.Empty, text, null, null);
		}

		/// <summary>
		/// A text with one OK button; siblingIndex places the popup among the open ones (-1: on top).
		/// </summary>
		public static UniversalPopup CreateSimple(string text, Action onOk, int siblingIndex = -1)
		{
			var popup = CreateSimple(string.Empty, text, onOk, null);
			if (siblingIndex >= 0)
				popup.transform.SetSiblingIndex(siblingIndex);
			return popup;
		}

		/// <summary>
		/// A text with one OK button, from the popup prefab at prefabPath.
		/// </summary>
		public static UniversalPopup CreateSimple(string text, Action onOk, string prefabPath)
		{
			return Create(new UniversalPopupParameters
			{
				MainText = text,
				Buttons = new[]
				{
					new ButtonForPopupParameters { Text = Localization.GetText(OkTag, true), OnClick = onOk, Sound = UISounds.Click },
				},
			}, prefabPath);
		}

		/// <summary>
		/// A caption and a text with one OK button; onHide runs when the hide button closes it.
		/// </summary>
		public static UniversalPopup CreateSimple(string caption, string text, Action onOk = null, Action onHide = null)
		{
			return Create(new UniversalPopupParameters
			{
				CaptionText = caption,
				MainText = text,
				OnHideAction = onHide,
				Buttons = new[]
				{
					new ButtonForPopupParameters { Text = Localization.GetText(OkTag, true), OnClick = onOk, Sound = UISounds.Click },
				},
			});
		}

		/// <summary>
		/// A question with Cancel and OK buttons (their texts default to CANCEL and OK).
		/// </summary>
		public static UniversalPopup CreateConfirmation(string caption, string text, Action onOk, Action onCancel = null, string okText = null, string cancelText = null)
		{
			var cancel = DefaultCancelButton;
			cancel.OnClick = onCancel;
			if (cancelText != null)
				cancel.Text = cancelText;
			return Create(new UniversalPopupParameters
			{
				CaptionText = caption,
				MainText = text,
				DialogType = UniversalPopupParameters.PopupType.Dialog,
				Buttons = new[]
				{
					cancel,
					new ButtonForPopupParameters
					{
						Text = okText ?? Localization.GetText(OkTag, true),
						Decision = ButtonDecisionColor.Good,
						OnClick = onOk,
						Sound = UISounds.Click,
					},
				},
			});
		}

		public override void OnHideButtonClick()
		{
			_onHideAction.SafeInvoke();
			base.OnHideButtonClick();
		}

		private void Setup(UniversalPopupParameters parameters)
		{
			CaptionText = parameters.CaptionText;
			InfoText = parameters.MainText;
			_onHideAction = parameters.OnHideAction;
			if (_hideButton != null)
				_hideButton.SetActive(!parameters.HideButton);
			if (parameters.Buttons == null || _buttonsContainer == null)
				return;
			foreach (var button in parameters.Buttons)
			{
				var copy = new ButtonForPopupParameters(button);
				if (parameters.HideAfterAnyButtonClick)
					copy.OnClick += Close;
				_buttonsContainer.AddButton(copy);
			}
		}
	}
}
