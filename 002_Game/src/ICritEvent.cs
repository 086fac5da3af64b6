/// <summary>
/// Crit event with a type and current stage, applied through a crit damage controller.
/// </summary>
public interface ICritEvent
{
  CritType type { get; }

  int currentStage { get; }

  void DoCrit(CritDamageController critDamageController);
}
