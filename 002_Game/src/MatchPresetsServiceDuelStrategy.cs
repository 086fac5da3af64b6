/// <summary>
/// Allows a preset switch only before a preset is chosen and while DuelManager reports a valid
/// duel.
/// </summary>
public class MatchPresetsServiceDuelStrategy : MatchPresetsServiceRegularStrategy {
  public MatchPresetsServiceDuelStrategy() {
  }

  public override bool CanSwitchToPreset(int index) => PresetSwitchUnlocked() && DuelManager.HasValidDuel;
}
