using System.Reflection;
using GameUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Ui
{
	/// <summary>
	/// A popup button (ButtonForPopup) draws its parameters: its text through its timer label, its
	/// look and price icon through ChangeIconById, its price through UIUtils.
	/// </summary>
	public class PopupButtonTests
	{
		private static T Wire<T>(object target, string field, T value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
			return value;
		}

		private static GameObject Child(GameObject parent, string name)
		{
			var child = new GameObject(name);
			child.transform.SetParent(parent.transform, false);
			return child;
		}

		/// <summary>
		/// An Image whose sprites are kept under the ids given.
		/// </summary>
		private static ChangeIconById Icons(GameObject go, params string[] ids)
		{
			go.AddComponent<Image>();
			var icons = go.AddComponent<ChangeIconById>();
			var entries = new ChangeIconById.IconById[ids.Length];
			for (var i = 0; i < ids.Length; i++)
				entries[i] = new ChangeIconById.IconById { Id = ids[i], Icon = Resources.Load<Sprite>("UI/Icons/" + ids[i]) };
			Wire(icons, "_icons", entries);
			return icons;
		}

		[Fact]
		public void PricedButtonShowsTheHardPriceOnTheGoodLook()
		{
			EngineLoop.Reset();
			var go = new GameObject("ButtonForPopup");
			var button = go.AddComponent<ButtonForPopup>();
			var look = Wire(button, "_button", Icons(Child(go, "Background"), "Neutral", "Good"));
			var label = Child(go, "Text");
			label.AddComponent<Text>();
			Wire(button, "_text", label.AddComponent<TimerUpgrade>());
			Wire(button, "_pricePanel", Child(go, "Price"));
			var priceIcon = Wire(button, "_priceImage", Icons(Child(go, "PriceIcon"), "sc", "hc"));
			var priceText = Wire(button, "_priceText", Child(go, "PriceText").AddComponent<Text>());

			button.Set(new ButtonForPopupParameters { Text = "Buy", Price = new Price(300, 1500) });

			Assert.Equal("Buy", label.GetComponent<Text>().text);
			Assert.Equal("1 500", priceText.text);
			Assert.Equal("hc", priceIcon.GetComponent<Image>().sprite.name);
			Assert.Equal("Good", look.GetComponent<Image>().sprite.name);
		}
	}
}
