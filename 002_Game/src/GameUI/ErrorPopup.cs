using System;
using Game.Localization;

namespace GameUI
{
	/// <summary>
	/// A UniversalPopup telling of an error: a text and one OK button, its action run on OK.
	/// </summary>
	public class ErrorPopup : UniversalPopup
	{
		private const string PrefabPath = "UI/Popups/ErrorPopup";
		private const string NoConnectionTag = "No connection";
		private const string OkTag = "OK";

		public static UniversalPopup Create(string text)
		{
			return Create(text, null, string.Empty);
		}

		public static UniversalPopup Create(string text, Action onOk, string caption = "")
		{
			return Create(onOk, caption, text, Localization.GetText(OkTag, true));
		}

		public static UniversalPopup Create(string caption, string text, Action onOk, string okText)
		{
			return Create(onOk, caption, text, okText);
		}

		/// <summary>
		/// The error with its OK text; hideCloseButton leaves OK as the only way out.
		/// </summary>
		public static UniversalPopup Create(Action onOk, string caption, string text, string okText, bool hideCloseButton = false)
		{
			return Create(new UniversalPopupParameters
			{
				CaptionText = caption,
				MainText = text,
				HideButton = hideCloseButton,
				DialogType = UniversalPopupParameters.PopupType.SystemPopup,
				Buttons = new[]
				{
					new ButtonForPopupParameters { Text = string.IsNullOrEmpty(okText) ? Localization.GetText(OkTag, true) : okText, OnClick = onOk, Sound = UISounds.Click },
				},
			}, PrefabPath);
		}

		/// <summary>
		/// The lost-connection error; onOk runs when the player closes it (e.g. to reload).
		/// </summary>
		public static UniversalPopup CreateNoConnection(Action onOk = null)
		{
			return Create(Localization.GetText(NoConnectionTag), onOk);
		}
	}
}
