using System.Collections.Generic;
using BattleMechs.Client.Message;

/// <summary>
/// The hangar preset the player fights a match with (MatchContext.MatchPresetsService): the one
/// chosen in the hangar, switched at most once in the match (MatchPresetsServiceRegularStrategy);
/// its mechs are those in hangar slots of that preset.
/// </summary>
public class MatchPresetsService : PresetsServiceBase
{
  protected override IPresetsServiceStrategy CreateStrategy()
  {
    return new MatchPresetsServiceRegularStrategy();
  }

  public override bool CanSelectPreset(int newSet)
  {
    return Strategy.CanSwitchToPreset(newSet);
  }

  public override bool IsPresetSwitchUnlocked()
  {
    return Strategy.PresetSwitchUnlocked();
  }

  protected override void OnChanged()
  {
    Strategy.OnPresetSelected();
  }

  /// <summary>
  /// The active preset's mechs by hangar slot; without presets, every mech in a hangar slot.
  /// </summary>
  public List<MechMessage> GetPresetMechs()
  {
    var mechs = new List<MechMessage>();
    var player = Player.ServerPlayerData;
    if (player == null || player.mechs == null)
    {
      return mechs;
    }

    var presetsAvailable = Player.PresetsServerData.Available;
    foreach (var mech in player.mechs)
    {
      if (mech.hangarSlot >= 0 && (!presetsAvailable || mech.presetIndex == ActivePreset))
      {
        mechs.Add(mech);
      }
    }

    mechs.Sort((a, b) => a.hangarSlot.CompareTo(b.hangarSlot));
    return mechs;
  }

  /// <summary>
  /// The first hangar slot of the active preset that holds a mech, or -1.
  /// </summary>
  public int GetFirstNonEmptySlot()
  {
    var mechs = GetPresetMechs();
    return mechs.Count > 0 ? mechs[0].hangarSlot : -1;
  }
}
