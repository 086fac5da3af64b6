using UnityEngine;
using Xunit;

namespace Tests.Misc
{
	/// <summary>
	/// An achievement keeps its progress in PlayerPrefs, capped at its target; with no one signed
	/// in to the platform's social service nothing counts as sent, so a later report tries again.
	/// </summary>
	public class AchievementTests
	{
		[Fact]
		public void ProgressIsCappedAndStaysUnsentWhileNotSignedIn()
		{
			var achievement = new BaseGameAchievement("test_unlock", 3);
			achievement.ResetProgress();

			achievement.Add(2);
			achievement.Add(5);
			achievement.ReportProgress();

			Assert.False(Player.isLoggedInSocial);
			Assert.Equal(3, PlayerPrefs.GetInt("achievement_test_unlock___progress"));
			Assert.Equal(0, PlayerPrefs.GetInt("achievement_test_unlock___sendedProgress"));
		}
	}
}
