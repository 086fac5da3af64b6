/*
 * Garage preset rule: switching is never locked, so only preset availability and the index range
 * matter.
 */
using Scripts.Utils;

public class PresetServiceGarageStrategy : IPresetsServiceStrategy
{
	public PresetServiceGarageStrategy()
	{
	}

	public void OnPresetSelected()
	{
	}

	public bool CanSwitchToPreset(int index)
	{
		return Player.PresetsServerData.Available 
		  && index.InListRange(Player.ServerPlayerData.HangarPresetsCount);
	}
  
	public virtual bool PresetSwitchUnlocked() 
	{
		return true;
	}
}
