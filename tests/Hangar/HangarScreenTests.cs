using System.Linq;
using BattleMechs.Client.Message;
using GameUI;
using Tests.Offers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Hangar
{
	/// <summary>
	/// The menu opens on the hangar (the shipped Garage screen, its parts loaded through
	/// CoreGameUI): the top line shows the player's level and balances, the hangar view the mechs
	/// in the player's hangar slots, switched by its buttons. The game is started as example/
	/// starts it, with the game server stand-in's player (Data/player.xml).
	/// </summary>
	[Collection("Network")]
	public class HangarScreenTests : System.IDisposable
	{
		private readonly MenuStart _start = new MenuStart();

		public void Dispose()
		{
			_start.Dispose();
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
			_start.WaitFor(() => TextOf("TopPanel(Clone)/SoftMoney") == "25 000");

			var manager = Object.FindObjectOfType<ScreensManager>();
			Assert.IsType<HangarScreen>(manager.currentScreen);
			Assert.NotNull(GameObject.Find("Recomendations(Clone)"));
			Assert.Equal("5", TextOf("TopPanel(Clone)/Level"));
			Assert.Equal("25 000", TextOf("TopPanel(Clone)/SoftMoney"));
			Assert.Equal("150", TextOf("TopPanel(Clone)/HardMoney"));
			// Experience 1730 between the thresholds 1500 and 2400.
			Assert.Equal(230f / 900f, GameObject.Find("TopPanel(Clone)/Experience").GetComponent<SliderFloatValueRange>().value, 4);
		}

		[Fact]
		public void TopLineCountsToTheMoneyTheServerSendsNext()
		{
			_start.WaitFor(() => TextOf("TopPanel(Clone)/SoftMoney") == "25 000");
			_start.Host.Server.Player.softMoney = 26000;

			Player.LoadLightInfo();
			_start.WaitFor(() => TextOf("TopPanel(Clone)/SoftMoney") != "25 000");
			var counting = TextOf("TopPanel(Clone)/SoftMoney");
			_start.WaitFor(() => TextOf("TopPanel(Clone)/SoftMoney") == "26 000");

			Assert.NotEqual("26 000", counting);
			Assert.Equal("26 000", TextOf("TopPanel(Clone)/SoftMoney"));
			Assert.Equal("150", TextOf("TopPanel(Clone)/HardMoney"));
		}

		[Fact]
		public void HangarShowsTheSlottedMechsInSlotOrderAndSwitches()
		{
			// The server's list out of slot order: the Spider put in slot 2 and first, a third mech in no slot.
			var mechs = _start.Host.Server.Player.mechs;
			var spider = mechs.Single(x => x.itemId == "Spider");
			spider.hangarSlot = 2;
			mechs.Remove(spider);
			mechs.Insert(0, spider);
			mechs.Add(new MechMessage { id = "mech-3", itemId = "Bull", level = 9, hangarSlot = -1, rank = 1 });
			Player.Reload();
			_start.WaitFor(() => Player.isLoaded && TextOf("HangarViewAndButtons(Clone)/MechLevel") == "3");
			Assert.Null(GameObject.Find("HangarViewAndButtons(Clone)/Prev"));

			Click("HangarViewAndButtons(Clone)/Next");

			Assert.Equal("1", TextOf("HangarViewAndButtons(Clone)/MechLevel"));
			Assert.Equal("mech-2", Game.Core.MenuContext.CoreGameUI.GarageSelectedMech.Id);
			// The last mech: no next; the mech in no slot is not in the hangar.
			Assert.Null(GameObject.Find("HangarViewAndButtons(Clone)/Next"));
			Click("HangarViewAndButtons(Clone)/Prev");
			Assert.Equal("3", TextOf("HangarViewAndButtons(Clone)/MechLevel"));
		}
	}
}
