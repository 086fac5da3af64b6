/// <summary>
/// The menu's hangar presets: the active preset is kept between sessions, and only the mechs
/// placed in its hangar slots count as the preset's mechs.
/// </summary>
public class GaragePresetsService : PresetsServiceBase
{
  protected override IPresetsServiceStrategy CreateStrategy()
  {
    return new PresetServiceGarageStrategy();
  }

  public override bool IsPresetSwitchUnlocked()
  {
    return Strategy.PresetSwitchUnlocked();
  }

  /// <summary>
  /// Mechs in hangar slots of the active preset; without presets, all mechs in hangar slots.
  /// </summary>
  public int GetPresetMechsCount()
  {
    var player = Player.ServerPlayerData;
    if (player == null || player.mechs == null)
    {
      return 0;
    }

    var presetsAvailable = Player.PresetsServerData.Available;
    var count = 0;
    foreach (var mech in player.mechs)
    {
      if (mech.hangarSlot >= 0 && (!presetsAvailable || mech.presetIndex == ActivePreset))
      {
        count++;
      }
    }

    return count;
  }

  protected override void OnChanged()
  {
    SavePresetChoice();
    Strategy.OnPresetSelected();
  }
}
