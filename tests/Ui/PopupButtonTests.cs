using System;
using Game.Core;
using GameUI;
using Tests.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Ui
{
	/// <summary>
	/// A popup button (the shipped ButtonForPopup in a UniversalPopup) draws its parameters: its text
	/// through its timer label, its look and price icon through ChangeIconById, its price through
	/// UIUtils; without a price its price panel hides.
	/// </summary>
	public class PopupButtonTests : IDisposable
	{
		public PopupButtonTests()
		{
			EngineLoop.Reset();
			GameResources.Use();
			MenuContext.CoreGameUI = new CoreGameUI();
		}

		public void Dispose()
		{
			MenuContext.CoreGameUI = null;
		}

		[Fact]
		public void PricedButtonShowsTheHardPriceOnTheGoodLookAndHidesItWithoutPrice()
		{
			var popup = UniversalPopup.Create(new UniversalPopupParameters
			{
				Buttons = new[] { new ButtonForPopupParameters { Text = "Buy", Price = new Price(300, 1500) } },
			});
			var button = popup.ButtonsContainer.ButtonList[0];
			var price = button.transform.Find("Price");

			Assert.Equal("Buy", button.transform.Find("Text").GetComponent<Text>().text);
			Assert.Equal("1 500", price.Find("Amount").GetComponent<Text>().text);
			Assert.Equal("hc", price.Find("Icon").GetComponent<Image>().sprite.name);
			Assert.Equal("Good", button.Button.GetComponent<Image>().sprite.name);
			Assert.True(price.gameObject.activeSelf);

			popup.ButtonsContainer.ResetButtonParameters(0, new ButtonForPopupParameters { Text = "Buy" });

			Assert.False(price.gameObject.activeSelf);
		}
	}
}
