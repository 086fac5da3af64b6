/*
 * Keeps the client copy of the workshop: components by shard id and by shard type, production
 * slots, conversion slots with their view wrappers, the converter, the set of components ready to
 * assemble, and the level. Apply rebuilds everything from a full message. The ApplyDiff overloads
 * then change that state in place, refill one shared WorkshopChange and send it through the
 * Changed signal. Apply must come first, since diffs look up existing components and slots by id.
 * A level-up message from a diff is held until UseWorkshopLevelup passes it to the LevelUp signal.
 */
using System.Collections.Generic;
using System.Linq;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Workshop;
using MVCS.Services;
using MVCS.Services.Player;
using Solvovel.Logs;
using Solvovel.MVCS;
using Solvovel.App.Utils.Extensions;
using Scripts.Utils;
using strange.extensions.signal.impl;
using Zenject;

namespace MVCS.Model
{
  public class WorkshopModel : IWorkshopModel, IWorkshopLevelModel
  {
    /// <summary>
    /// Sends the shared WorkshopChange and whether the diff that caused it carried a level-up.
    /// </summary>
    public class Changed : Signal<WorkshopChange, bool> // bool hasNewLevelUp
    {
    }

    public class LevelUp : Signal<WorkshopLevelUpMessage>
    {
    }

    [Inject] private Changed _workshopModelChanged;
    [Inject] private LevelUp _workshopLevelUp;
    [Inject] private IWalletService _wallet;
    private WorkshopLevelUpMessage _unusedLevelupMessage;
    private WorkshopConversionMessage _conversionInfo;

    /// <summary>
    /// The same instance is cleared and refilled by every update, so its contents only describe the
    /// latest dispatch.
    /// </summary>
    private readonly WorkshopChange _workshopChange = new WorkshopChange();
    /// <summary>
    /// Keyed by shard id and rebuilt only by Apply; every lookup elsewhere goes through it.
    /// </summary>
    private readonly Dictionary<string, WorkshopComponentData> _componentsCache = new Dictionary<string, WorkshopComponentData>();

    /// <summary>
    /// Keyed by ShardType; each list keeps the order of the server message.
    /// </summary>
    private readonly Dictionary<string, List<WorkshopComponentData>> _componentsByTab =
      new Dictionary<string, List<WorkshopComponentData>>();
    
    private readonly List<WorkshopSlotData> _slots = new List<WorkshopSlotData>();
    private readonly List<WorkshopSlotData> _conversionSlots = new List<WorkshopSlotData>();
    private readonly WorkshopConverter _workshopConverter = new WorkshopConverter();
    /// <summary>
    /// Shard ids whose held amount reaches the amount needed; the diffs add and remove ids as
    /// amounts change.
    /// </summary>
    private readonly HashSet<string> _canBeAssembledShards = new HashSet<string>();
    private readonly List<WorkshopConversionData> _conversionSlotsData = new List<WorkshopConversionData>();
    /// <summary>
    /// Maps each pack ItemId to the component that owns it. Apply empties it, and the first slot
    /// resolve after that fills it again. Two components sharing one pack id make Add throw.
    /// </summary>
    private readonly Dictionary<string, WorkshopComponentData> _componentPacksCache = new Dictionary<string, WorkshopComponentData>();

    /// <summary>
    /// Ids of slots that ClearSlot found in the Retry state.
    /// </summary>
    public readonly List<int> ClearedSlots = new List<int>();

    public List<WorkshopSlotData> Slots
    {
      get { return _slots; }
    }

    public List<WorkshopSlotData> ConversionSlots
    {
      get { return _conversionSlots; }
    }

    public Dictionary<string, WorkshopComponentData> Components
    {
      get { return _componentsCache; }
    }

    public int Exp { get; private set; }
    public int NextExp { get; private set; }
    public int Level { get; set; }

    public WorkshopConstants WorkshopConstants { get; private set; }

    public int CanBeAssembledCount
    {
      get { return _canBeAssembledShards.Count; }
    }

    /// <summary>
    /// Слоты конвертора
    /// </summary>
    public List<WorkshopConversionData> ConversionSlotsData
    {
      get { return _conversionSlotsData; }
    } 

    /// <summary>
    /// Симулятор конвертирования
    /// </summary>
    public WorkshopConverter Converter
    {
      get { return _workshopConverter; }
    }

    /// <summary>
    /// slotId is used as a list position here, so it must match the slot's index; the change also
    /// shows through the conversion wrapper that shares that slot.
    /// </summary>
    public void SetupSelectedSlotConversation(int slotId, bool isSource, string shardId)
    {
      if (isSource)
      {
        _conversionSlots[slotId].SourceShardId = shardId;
      }
      else
      {
        _conversionSlots[slotId].ShardId = shardId;
      }
    }

    /// <summary>
    /// Order matters: the level is set before slots are stamped with it, and statuses fill
    /// AvailableAmount before slots copy it from their component. Constants reach the converter
    /// before the wrappers that use it are built. A repeated ShardId in Components makes Add throw.
    /// </summary>
    public void Apply(WorkshopMessage message)
    {
      _componentsCache.Clear();
      _componentPacksCache.Clear();
      _componentsByTab.Clear();
      _slots.Clear();
      _conversionSlots.Clear();
      _conversionSlotsData.Clear();
      _canBeAssembledShards.Clear();

      ApplyLevelModel(message);

      for (var i = 0; i < message.Components.Count; i++)
      {
        var componentMessage = message.Components[i];
        var workshopComponentData = WorkshopComponentData.From(componentMessage, i);
        _componentsCache.Add(componentMessage.ShardId, workshopComponentData);
        AddInTab(workshopComponentData);
      }

      // Statuses for shard ids without a component are skipped.
      foreach (var componentData in message.ComponentStatus)
      {
        var workshopComponentData = _componentsCache.GetSafe(componentData.ShardId);
        if (workshopComponentData != null)
        {
          // A full snapshot takes the server's last produced pack as each component's selection.
          workshopComponentData.Update(componentData, true);
          if (workshopComponentData.CanBeAssembled())
          {
            _canBeAssembledShards.Add(workshopComponentData.ShardId);
          }
        }
      }

      foreach (var slot in message.Slots)
      {
        var workshopSlotData = WorkshopSlotData.From(slot, Level);
        _slots.Add(workshopSlotData);
        ResolveSlotWithContract(workshopSlotData);
      }

      message.ConversionSlots.ForEach(
        slot => _conversionSlots.Add(WorkshopSlotData.From(slot, Level)));

      WorkshopConstants = message.Constants;
      _workshopConverter.ApplyConstants(message.Constants);

      for (var i = 0; i < _conversionSlots.Count; i++)
      {
        WorkshopSlotData conversionSlot = _conversionSlots[i];
        var workshopConversionData = new WorkshopConversionData();
        workshopConversionData.ApplyModel(this, conversionSlot);
        _conversionSlotsData.Add(workshopConversionData);
      }
    }

    /// <summary>
    /// Picks the slot's current pack, or else its last ordered pack, and gives the slot a fresh
    /// copy of the owning component, so a per-slot selection never changes the shared component.
    /// For example, a slot with no ItemId and last order "p2" gets a copy of the component owning
    /// "p2", with "p2" selected and the template's held amount. With no id, or an id no component
    /// owns, the slot's component is set to null.
    /// </summary>
    private void ResolveSlotWithContract(WorkshopSlotData slot)
    {
      WorkshopComponentData lastComponent = null;

      var contractId = slot.ItemId.IsNullOrEmpty() ? slot.LastOrderedItemId : slot.ItemId;
      if (!contractId.IsNullOrEmpty())
      {
        // Filled lazily, once per snapshot, from every pack of every cached component.
        if (_componentPacksCache.Count == 0)
        {
          foreach (var pair in _componentsCache)
          {
            pair.Value.Components.ForEach(x => { _componentPacksCache.Add(x.ItemId, pair.Value); });
          }
        }

        if (_componentPacksCache.ContainsKey(contractId))
        {
          WorkshopComponentData template = _componentPacksCache[contractId];
          lastComponent = WorkshopComponentData.From(template, template.Order);
          lastComponent.UpdateSelectedContract(contractId);
          lastComponent.AvailableAmount = template.AvailableAmount;
        }
      }

      slot.ComponentData = lastComponent;
    }

    private void ApplyLevelModel(WorkshopMessage message)
    {
      Exp = message.WorkshopExperience;
      NextExp = message.WorkshopLevelUpExperience;
      Level = message.WorkshopLevel;
    }

    /// <summary>
    /// Shard ids and slot ids in the message must already exist from Apply: the indexer throws for
    /// an unknown shard, and a missing slot breaks the lookup.
    /// </summary>
    public void ApplyDiff(WorkshopMessage message, bool applySelectedShard)
    {
      ApplyLevelModel(message);
      _workshopChange.Clear();
      var hasNewLevelUp = message.LevelUpMessage != null;

      foreach (var componentData in message.ComponentStatus)
      {
        var shardId = componentData.ShardId;
        var workshopComponentData = _componentsCache[shardId];
        workshopComponentData.Update(componentData, applySelectedShard);
        _workshopChange.Add(workshopComponentData);
        // Keeps the wallet's shard count equal to the component's.
        _wallet.UpdateShard(shardId, componentData.AvailableAmount);
        
        if (workshopComponentData.CanBeAssembled())
        {
          _canBeAssembledShards.Add(workshopComponentData.ShardId);
        }
        else
        {
          _canBeAssembledShards.Remove(workshopComponentData.ShardId);
        }
      }
      
      foreach (var newSlot in message.Slots)
      {
        WorkshopSlotData oldSlot = _slots.Find(x => x.SlotId == newSlot.SlotId);

        // The state is read from the old data before anything is applied.
        WorkshopSlotData.SlotState state = oldSlot.GetSlotState();
        bool isSlotEmptyState = state == WorkshopSlotData.SlotState.Empty;

        // An Empty slot is left alone when the new data has no ready time and no ItemId. Applying
        // it would resolve LastOrderedItemId into a component and turn the slot from Empty to
        // Retry, undoing a ClearSlot.
        bool isNowInProgress = newSlot.HasProgressInSlot() || !newSlot.ItemId.IsNullOrEmpty();
        bool needApply = isNowInProgress || !isSlotEmptyState;

        if (needApply)
        {
          oldSlot.Apply(newSlot, Level);
          ResolveSlotWithContract(oldSlot);
        }

        // Every slot in the message is reported, applied or not.
        _workshopChange.Slots.Add(oldSlot);
      }

      // Conversion slots are always overwritten, with no state check.
      foreach (var newSlot in message.ConversionSlots)
      {
        WorkshopSlotData oldSlot = _conversionSlots.Find(x => x.SlotId == newSlot.SlotId);
        oldSlot.Apply(newSlot, Level);
        _workshopChange.ConversionSlots.Add(oldSlot);
      }

      // Kept until UseWorkshopLevelup is called. A later diff without a level-up replaces it with
      // null. Stored before the dispatch, so a listener told of the level-up can take it.
      _unusedLevelupMessage = message.LevelUpMessage;
      _workshopModelChanged.Dispatch(_workshopChange.UpdateExp(this), hasNewLevelUp);
    }

    /// <summary>
    /// Updates only held amounts; ids with no cached component are skipped.
    /// </summary>
    public void ApplyDiff(IList<IdWithLong> messageChangedShards)
    {
      _workshopChange.Clear();
      _workshopChange.UpdateExp(this);
      foreach (IdWithLong message in messageChangedShards)
      {
        string shardId = message.id;
        long amount = message.value;
        WorkshopComponentData shardModel;
        if (_componentsCache.TryGetValue(shardId, out shardModel))
        {
          shardModel.AvailableAmount = (int) amount;
          _workshopChange.Add(shardModel);
          if (shardModel.CanBeAssembled())
          {
            _canBeAssembledShards.Add(shardModel.ShardId);
          }
          else
          {
            _canBeAssembledShards.Remove(shardModel.ShardId);
          }
        }
      }
      
      // Every slot is resolved again so its private component copy picks up the new held amount.
      foreach (var workshopSlotData in _slots)
      {
        ResolveSlotWithContract(workshopSlotData);
      }
      
      _workshopChange.Slots.AddRange(_slots);
      _workshopModelChanged.Dispatch(_workshopChange, false);
    }

    /// <summary>
    /// Для кнопки "проверить грузовик" - выбираем самый первый активный слот
    /// </summary>
    /// <summary>
    /// The production slot that finishes first, as GetClosestConversionSlot; null when none runs.
    /// </summary>
    public WorkshopSlotData GetClosestSlot()
    {
      WorkshopSlotData closest = null;
      foreach (WorkshopSlotData slot in _slots)
      {
        if (slot.AvailableFromLevel > slot.WorkshopLevel || slot.ReadyTime == 0) continue;
        // Strictly greater, so of two slots with the same ready time the earlier one in the list
        // wins.
        if (closest == null || closest.ReadyTime > slot.ReadyTime)
        {
          closest = slot;
        }
      }
      return closest;
    }

    public WorkshopSlotData GetClosestConversionSlot()
    {
      WorkshopSlotData slotDataToCheck = null;
      foreach (WorkshopSlotData convSlot in _conversionSlots)
      {
        // Locked slots and slots with no ready time are skipped, so a slot that has already
        // finished still counts.
        if (convSlot.AvailableFromLevel > convSlot.WorkshopLevel) continue;

        if (convSlot.ReadyTime == 0) continue;

        if (slotDataToCheck == null || slotDataToCheck.ReadyTime > convSlot.ReadyTime)
        {
          slotDataToCheck = convSlot;
        }
      }

      return slotDataToCheck;
    }

    /// <summary>
    /// Throws for a shard id with no component.
    /// </summary>
    public string GetShardTypeByShardId(string shardId)
    {
      return _componentsCache[shardId].ShardType;
    }

    /// <summary>
    /// slotId is used as a list position. The Retry check comes before the clearing, because
    /// removing the component turns a Retry slot into Empty.
    /// </summary>
    public void ClearSlot(int slotId)
    {
      if (_slots[slotId].GetSlotState() == WorkshopSlotData.SlotState.Retry)
      {
        ClearedSlots.Add(slotId);
      }

      _slots[slotId].LastOrderedItemId = null;
      _slots[slotId].ComponentData = null;
      
      _workshopChange.Clear();
      _workshopChange.UpdateExp(this);
      _workshopChange.Slots.AddRange(_slots);
      _workshopModelChanged.Dispatch(_workshopChange, false);
    }

    /// <summary>
    /// An unknown type returns a new empty list that is not stored.
    /// </summary>
    public List<WorkshopComponentData> GetComponentsByShardType(string tabId)
    {
      return _componentsByTab.ContainsKey(tabId) ? _componentsByTab[tabId] : new List<WorkshopComponentData>();
    }

    /// <summary>
    /// Null when the selected id matches none of the component's packs.
    /// </summary>
    public WorkshopComponentItemsMessage GetSelectedContract(string shardId)
    {
      WorkshopComponentData workshopComponentData = _componentsCache[shardId];
      return workshopComponentData.Components.Find(x => x.ItemId == workshopComponentData.SelectedItemId);
    }

    private void AddInTab(WorkshopComponentData workshopComponentMessage)
    {
      string tabId = workshopComponentMessage.ShardType;
      List<WorkshopComponentData> list;
      if (!_componentsByTab.TryGetValue(tabId, out list))
      {
        list = new List<WorkshopComponentData>();
        _componentsByTab.Add(tabId, list);
      }

      list.Add(workshopComponentMessage);
    }

    /// <summary>
    /// The held message is dropped after the hand-off, so one level-up goes to the signal at most
    /// once.
    /// </summary>
    public void UseWorkshopLevelup()
    {
      _unusedLevelupMessage.May(_workshopLevelUp.Dispatch);
      _unusedLevelupMessage = null;
    }
  }
}
