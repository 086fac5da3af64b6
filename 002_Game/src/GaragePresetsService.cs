using System.Collections.Generic;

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

  /// <summary>
  /// The active preset's mechs by hangar slot (without presets, the mechs in hangar slots): one
  /// entry a slot, null for an empty one, unless skipEmptySlots leaves the empty slots out.
  /// </summary>
  public List<MechFullInfo> GetPresetMechs(bool skipEmptySlots)
  {
    var slots = new List<MechFullInfo>();
    var player = Player.ServerPlayerData;
    var presetsAvailable = Player.PresetsServerData.Available;
    for (var i = 0; i < Player.garage.MechSlotsCount; i++)
    {
      slots.Add(null);
    }
    if (player != null && player.mechs != null)
    {
      foreach (var mech in player.mechs)
      {
        if (mech.hangarSlot < 0 || (presetsAvailable && mech.presetIndex != ActivePreset))
        {
          continue;
        }
        // A slot past the server's slot count still shows its mech.
        while (slots.Count <= mech.hangarSlot)
        {
          slots.Add(null);
        }
        slots[mech.hangarSlot] = Player.garage.GetMechInfoById(mech.id);
      }
    }
    if (skipEmptySlots)
    {
      slots.RemoveAll(m => m == null);
    }
    return slots;
  }

  /// <summary>
  /// The server's mech in the active preset's hangar slot (without presets, in the hangar slot);
  /// null for an empty slot.
  /// </summary>
  public BattleMechs.Client.Message.MechMessage GetPresetMechBySlot(int slot)
  {
    var player = Player.ServerPlayerData;
    if (player == null || player.mechs == null || slot < 0)
    {
      return null;
    }

    var presetsAvailable = Player.PresetsServerData.Available;
    return player.mechs.Find(m => m.hangarSlot == slot && (!presetsAvailable || m.presetIndex == ActivePreset));
  }

  /// <summary>
  /// True when a mech stands in a hangar slot of another preset than the active one.
  /// </summary>
  public bool HasMechsInOtherPresets()
  {
    var player = Player.ServerPlayerData;
    return player != null && player.mechs != null && player.mechs.Exists(m => m.hangarSlot >= 0 && m.presetIndex != ActivePreset);
  }

  protected override void OnChanged()
  {
    SavePresetChoice();
    Strategy.OnPresetSelected();
  }
}
