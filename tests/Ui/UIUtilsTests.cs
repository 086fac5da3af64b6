/*
 * Checks UIUtils' number and time formats, partly through widgets built by hand. Wire sets a
 * private field by reflection and returns the value, and Child makes a named child holding a
 * component. Widgets are wired while their object is inactive and only then activated.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Ui
{
	/// <summary>
	/// The labels' number and time formats (UIUtils), read through the game's widgets where one is
	/// built, and against the rules their callers state.
	/// </summary>
	public class UIUtilsTests
	{
		private static T Wire<T>(object target, string field, T value)
		{
			// A misspelled or non-private field name makes GetField return null, so SetValue
			// throws.
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
			return value;
		}

		private static T Child<T>(GameObject parent, string name) where T : Component
		{
			var child = new GameObject(name);
			child.transform.SetParent(parent.transform, false);
			return child.AddComponent<T>();
		}

		[Fact]
		public void QuestBadgeStopsCountingAtItsLimit()
		{
			EngineLoop.Reset();
			var go = new GameObject("QuestListButton");
			// The object stays inactive while its fields are wired, so the button's Unity
			// callbacks run only once everything is set.
			go.SetActive(false);
			var button = go.AddComponent<QuestListButton>();
			foreach (var field in new[] { "_withoutBadge", "_withBadge", "_disabled" })
				Wire(button, field, Child<Button>(go, field));
			var badge = Wire(button, "_badge", Child<Text>(go, "_badge"));
			go.SetActive(true);

			button.Badge = 11;
			var atLimit = badge.text;
			// The limit is 11: 11 is shown as "11", and 12 becomes "11+".
			button.Badge = 12;

			Assert.Equal("11", atLimit);
			Assert.Equal("11+", badge.text);
		}

		[Fact]
		public void ProgressTextGroupsThousands()
		{
			EngineLoop.Reset();
			var go = new GameObject("Progress");
			go.SetActive(false);
			var bar = go.AddComponent<ThreeSegmentProgressBar>();
			foreach (var field in new[] { "_progressBackground", "_progressEmptyBackground", "_currentProgressMask", "_deltaProgressMask", "_currentProgressSegment", "_deltaProgressSegment" })
				Wire(bar, field, Child<RectTransform>(go, field));
			var text = Wire(bar, "_progressText", Child<Text>(go, "_progressText"));

			// With grouping on, 1500 and 1250000 are written with spaces between thousands: "1
			// 500/1 250 000".
			bar.SetValues(1500, 0, 1250000, true);

			Assert.Equal("1 500/1 250 000", text.text);
		}

		[Fact]
		public void ShortenedAmountsRoundedUpAreNeverBelowTheRealAmount()
		{
			// 150001 is 150.001K, rounded up to "151K" with no decimal; 1201 is 1.201K, rounded up
			// to "1.3K"; 999 stays as it is; 2540000 with the default rule gives "2.5M".
			Assert.Equal("151K", UIUtils.GetStringForBigValues(150001, UIUtils.RoundRule.Ceiling, false));
			Assert.Equal("1.3K", UIUtils.GetStringForBigValues(1201, UIUtils.RoundRule.Ceiling));
			Assert.Equal("999", UIUtils.GetStringForBigValues(999, UIUtils.RoundRule.Ceiling));
			Assert.Equal("2.5M", UIUtils.GetStringForBigValues(2540000));
		}

		[Fact]
		public void CountdownsDropPartsOfASecondAndNeverGoNegative()
		{
			// 90500 / 1000 is integer division, 90 seconds, shown as "1m 30s"; 2 days 5 hours 59
			// seconds drops the minutes and seconds; 125.9 in clock form drops the fraction to
			// "02:05"; -3 shows as zeros; 3600 seconds is "1h".
			Assert.Equal("1m 30s", UIUtils.GetStringForSeconds(90500 / 1000));
			Assert.Equal("2d 05h", UIUtils.GetStringForSeconds(2 * 86400 + 5 * 3600 + 59));
			Assert.Equal("02:05", UIUtils.GetStringForSeconds(125.9, true));
			Assert.Equal("00:00:00", UIUtils.GetFullStringForSeconds(-3));
			Assert.Equal("1h", UIUtils.GetPromoStringForSeconds(3600000 / 1000));
		}
	}
}
