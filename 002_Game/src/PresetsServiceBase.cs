/*
 * Base class for services that track the active hangar preset. A subclass supplies the switching
 * strategy through CreateStrategy, and the Strategy property creates it lazily on first read.
 * Begin restores the saved index from PlayerPrefs, and TryChangeSet applies a new index after
 * CanSelectPreset approves it, then notifies subclasses and posts a mail message.
 */
using Game.Core;
using Game.Mail;
using Scripts.Utils;
using UnityEngine;

public abstract class PresetsServiceBase : Service
{
  /// <summary>
  /// Load and save share this PlayerPrefs key, so renaming it drops stored choices.
  /// </summary>
  private const string SelectedPresetKey = "SelectedHangarPreset";

  private IPresetsServiceStrategy _strategy;
  
  public int ActivePreset { get; protected set; }
  
  protected IPresetsServiceStrategy Strategy {
    get {
      if (_strategy == null) {
        _strategy = CreateStrategy();
      }

      return _strategy;
    }
  }

  protected abstract IPresetsServiceStrategy CreateStrategy();

  public override void Begin()
  {
    base.Begin();

    CreateStrategy();

    ActivePreset = LoadSavedPresetIndex();
  }

  public virtual bool CanSelectPreset(int newSet) 
  {
    if (!IsPresetSwitchUnlocked()) {
      return false;
    }

    return Player.PresetsServerData.Available 
        && newSet.InListRange(Player.ServerPlayerData.HangarPresetsCount);
  }
  
  /// <summary> Если выбранный набор успешно проставлен, возвращает истину. </summary>
  /// <param name="newSet"> Индекс нового ативного набора. </param>
  public bool TryChangeSet(int newSet)
  {
    if (!CanSelectPreset(newSet)) 
	{
      return false;
    }
    
    // ActivePreset is updated before OnChanged and the mail message so that both see the new
    // index. Persisting it is left to SavePresetChoice.
    ActivePreset = newSet;
    OnChanged();
    MailMessenger.AddMessageToInbox(new PresetChangedMailMessage());
    return true;
  }
  
  public virtual bool IsPresetSwitchUnlocked() 
  {
    return true;
  }
  
  private int LoadSavedPresetIndex() 
  {
    var index = PlayerPrefs.GetInt(SelectedPresetKey, 0);
    if (Player.ServerPlayerData == null) 
	{
      // Without player data, the saved index is returned unchecked.
      return index;
    }

    // For example, a saved 3 with a preset count of 2 falls back to 0.
    return index.InListRange(Player.PresetsServerData.Count) ? index : 0;
  }

  protected void SavePresetChoice() 
  {
    PlayerPrefs.SetInt(SelectedPresetKey, ActivePreset);
  }
  
  protected virtual void OnChanged()
  {
  }
}
