using BattleMechs.Client.Message;

/// <summary>
/// Presets data of the signed-in player: the switches come from the server's custom params
/// (HangarPresetsConfig), the count of presets from the player's server data.
/// </summary>
public class PlayerPresetsServerData : IPresetsServerDataProvider
{
  /// <summary>
  /// On while the server sends a presets config that allows at least one preset.
  /// </summary>
  public bool Enabled
  {
    get { return Config != null && Config.HangarPresetsMaxCount > 0; }
  }

  /// <summary>
  /// The player is loaded, has reached the config's level and owns the config's number of hangar slots.
  /// </summary>
  public bool Available
  {
    get
    {
      var player = Player.ServerPlayerData;
      return Enabled
          && player != null
          && player.level >= MinLevel
          && player.hangarSlotsCount >= Config.HangarPresetsAvailableFromSlots;
    }
  }

  public int Count
  {
    get { return Player.ServerPlayerData != null ? Player.ServerPlayerData.HangarPresetsCount : 0; }
  }

  public int MaxPresetsInStore
  {
    get { return Config != null ? Config.HangarPresetsMaxCount : 0; }
  }

  public int MinLevel
  {
    get { return Config != null ? Config.HangarPresetsAvailableFromLevel : 0; }
  }

  public HangarPresetsConfig Config
  {
    get { return Player.serverCustomParamsData != null ? Player.serverCustomParamsData.HangarPresetsConfig : null; }
  }
}
