/// <summary>
/// Activity localization.
/// </summary>
public class LegacyActivityLocalization : ConditionalLocalizationForUGUI
{
    /// <summary>
    /// The localization applies only while the server's custom params enable legacy scores.
    /// </summary>
    protected override bool CheckCondition()
    {
        return Player.serverCustomParamsData.legacyScoresEnabled;
    }
}
