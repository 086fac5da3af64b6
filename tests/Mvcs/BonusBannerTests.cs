/*
 * Builds the object tree BonusBannerLinks expects: a #background and two #line children, each
 * holding a #label Text. It then gives the links a label message with only a first value. Line one
 * must show "30" and line two must be hidden.
 */
using BattleMechs.Client.Message;
using GameUI.Hangar.LotteryBanners;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Mvcs
{
	/// <summary>
	/// A banner's bonus label renders its two lines through LineLinks.
	/// </summary>
	public class BonusBannerTests
	{
		[Fact]
		public void ALineWithAValueShowsItAndALineWithNothingHides()
		{
			EngineLoop.Reset();
			var root = new GameObject("Bonus");
			new GameObject("#background").transform.SetParent(root.transform);
			var lines = new GameObject[2];
			for (int i = 0; i < 2; i++)
			{
				// The names come out as "#line1" and "#line2" because of the i + 1.
				lines[i] = new GameObject("#line" + (i + 1));
				lines[i].transform.SetParent(root.transform);
				var label = new GameObject("#label");
				label.transform.SetParent(lines[i].transform);
				label.AddComponent<Text>();
			}
			var links = new BonusBannerLinks();
			links.SetRoot(root.transform);

			// LabelValue2 is left unset, so the second line has nothing to show.
			links.SetData(new LotteryLabelMessage { LabelValue1 = 30, LabelStyle = "red" });

			Assert.True(lines[0].activeSelf);
			Assert.Equal("30", lines[0].transform.GetChild(0).GetComponent<Text>().text);
			Assert.False(lines[1].activeSelf);
		}
	}
}
