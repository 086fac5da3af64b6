using System.Reflection;
using Game.UI;
using UnityEngine;
using Xunit;

namespace Tests.Hud
{
	/// <summary>
	/// A centred sector progress bar turns so that the unfilled segments are rotated away: half a
	/// degree span per segment, none when full.
	/// </summary>
	public class SectorProgressBarTests
	{
		private static void Set(object target, string field, object value)
		{
			typeof(SectorProgressBar).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		private static float Turn(Component bar)
		{
			return Quaternion.Angle(Quaternion.identity, bar.transform.localRotation);
		}

		[Fact]
		public void BarTurnsBackAsItFills()
		{
			EngineLoop.Reset();
			var bar = new GameObject("charge").AddComponent<SectorProgressBarCenter>();
			Set(bar, "_segmentCount", 10);
			Set(bar, "_maxAngle", 180.0f);
			EngineLoop.RunFrame();
			Assert.Equal(90.0f, Turn(bar), 2);

			bar.floatValue = 0.5f;
			Assert.Equal(5, bar.currentLastSegment);
			Assert.Equal(45.0f, Turn(bar), 2);

			bar.floatValue = 0.52f;
			Assert.Equal(45.0f, Turn(bar), 2);

			bar.floatValue = 3.0f;
			Assert.Equal(0.0f, Turn(bar), 2);
		}
	}
}
