using System;
using GameUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Ui
{
	/// <summary>
	/// A popup (the clan's "minimum rating changed" notice) is created from its prefab, shown in a
	/// dialog frame on the UI root's dialog stack at its first frame, and closed from there.
	/// </summary>
	public class WindowTests
	{
		private readonly DialogManager _dialogs;

		public WindowTests()
		{
			EngineLoop.Reset();
			Tests.Core.GameResources.Use();
			_dialogs = new GameObject("Dialogs").AddComponent<DialogManager>();
		}

		private static MinRatingChangedPopup ShowPopup()
		{
			MinRatingChangedPopup.Create("1500");
			var popup = UnityEngine.Object.FindObjectOfType<MinRatingChangedPopup>();
			EngineLoop.RunFrame();
			return popup;
		}

		[Fact]
		public void PopupShowsOnTheDialogStackAndCloses()
		{
			var popup = ShowPopup();
			var frame = popup.GetComponentInParent<DialogBehaviour>();

			Assert.Equal("1500", popup.GetComponentInChildren<Text>().text);
			Assert.Same(popup, frame.ParentWindow);
			Assert.Same(_dialogs.transform, frame.transform.parent);

			Assert.True(_dialogs.CloseActiveWindow());
			EngineLoop.RunFrame();

			Assert.True(popup == null);
			Assert.True(frame == null);
			Assert.False(_dialogs.CloseActiveWindow());
		}

		[Fact]
		public void ButtonRunsItsActionThenTheCloseActionOnce()
		{
			var popup = ShowPopup();
			var calls = "";
			popup.Bind(() => calls += "ok;", () => calls += "cancel;", null, () => calls += "close;");

			popup.OnOKButtonClick();
			popup.Close();

			Assert.Equal("ok;close;", calls);
		}

		[Fact]
		public void PopupWithoutPrefabFailsAsUnityDoes()
		{
			Assert.Throws<ArgumentException>(() => FestivalSuperGamePopup.Create());
		}
	}
}
