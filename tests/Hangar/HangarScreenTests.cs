using GameUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Hangar
{
	/// <summary>
	/// The menu opens on the hangar (the shipped Garage screen, its parts loaded through
	/// CoreGameUI): the top line shows the player's level and balances, the hangar view the mechs
	/// in the player's hangar slots, switched by its buttons.
	/// </summary>
	[Collection("Network")]
	public class HangarScreenTests : System.IDisposable
	{
		private const string Pilot = "<fullPlayer><id>p-1</id><name>Ranger</name><level>7</level>"
			+ "<currentLevelThreshold>1000</currentLevelThreshold><nextLevelThreshold>2000</nextLevelThreshold><experience>1500</experience>"
			+ "<hardMoney>150</hardMoney><softMoney>25000</softMoney><researchPoints>40</researchPoints><hangarSlotsCount>3</hangarSlotsCount>"
			+ "<mechs><id>m-2</id><itemId>Spider</itemId><level>1</level><hangarSlot>2</hangarSlot><rank>1</rank></mechs>"
			+ "<mechs><id>m-1</id><itemId>Rhino</itemId><level>3</level><hangarSlot>0</hangarSlot><rank>1</rank></mechs>"
			+ "<mechs><id>m-3</id><itemId>Bull</itemId><level>9</level><hangarSlot>-1</hangarSlot><rank>1</rank></mechs>"
			+ "</fullPlayer>";

		private readonly MenuScene _menu = new MenuScene(Pilot);

		public void Dispose()
		{
			_menu.Dispose();
		}

		private static string TextOf(string path)
		{
			var go = GameObject.Find(path);
			return go != null ? go.GetComponent<Text>().text : null;
		}

		private static void Click(string path)
		{
			GameObject.Find(path).GetComponent<Button>().onClick.Invoke();
		}

		[Fact]
		public void MenuOpensOnTheHangarWithThePlayersLevelAndMoney()
		{
			MenuScene.RunUntil(() => TextOf("TopPanel(Clone)/SoftMoney") == "25 000");

			var manager = Object.FindObjectOfType<ScreensManager>();
			Assert.IsType<HangarScreen>(manager.currentScreen);
			Assert.Equal("7", TextOf("TopPanel(Clone)/Level"));
			Assert.Equal("25 000", TextOf("TopPanel(Clone)/SoftMoney"));
			Assert.Equal("150", TextOf("TopPanel(Clone)/HardMoney"));
			Assert.Equal(0.5f, GameObject.Find("TopPanel(Clone)/Experience").GetComponent<SliderFloatValueRange>().value);
		}

		[Fact]
		public void TopLineCountsToTheMoneyTheServerSendsNext()
		{
			MenuScene.RunUntil(() => TextOf("TopPanel(Clone)/SoftMoney") == "25 000");
			_menu.Server.Text = Pilot.Replace("<softMoney>25000</softMoney>", "<softMoney>26000</softMoney>");

			Player.LoadLightInfo();
			MenuScene.RunUntil(() => TextOf("TopPanel(Clone)/SoftMoney") != "25 000");
			var counting = TextOf("TopPanel(Clone)/SoftMoney");
			MenuScene.RunUntil(() => TextOf("TopPanel(Clone)/SoftMoney") == "26 000");

			Assert.NotEqual("26 000", counting);
			Assert.Equal("26 000", TextOf("TopPanel(Clone)/SoftMoney"));
			Assert.Equal("150", TextOf("TopPanel(Clone)/HardMoney"));
		}

		[Fact]
		public void HangarShowsTheSlottedMechsInSlotOrderAndSwitches()
		{
			MenuScene.RunUntil(() => TextOf("HangarViewAndButtons(Clone)/MechLevel") == "3");
			Assert.Null(GameObject.Find("HangarViewAndButtons(Clone)/Prev"));

			Click("HangarViewAndButtons(Clone)/Next");

			Assert.Equal("1", TextOf("HangarViewAndButtons(Clone)/MechLevel"));
			Assert.Equal("m-2", Game.Core.MenuContext.CoreGameUI.GarageSelectedMech.Id);
			// The last mech: no next; the mech in no slot is not in the hangar.
			Assert.Null(GameObject.Find("HangarViewAndButtons(Clone)/Next"));
			Click("HangarViewAndButtons(Clone)/Prev");
			Assert.Equal("3", TextOf("HangarViewAndButtons(Clone)/MechLevel"));
		}
	}
}
