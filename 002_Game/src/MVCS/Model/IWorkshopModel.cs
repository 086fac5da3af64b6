/*
 * Read access to workshop progress (experience, next-level threshold, level) and to workshop data:
 * assembly and conversion slots, components keyed by string, constants and a converter.
 * IWorkshopModel extends IWorkshopLevelModel, so any workshop model can be passed where only level
 * data is needed. ClearSlot, UseWorkshopLevelup and SetupSelectedSlotConversation change state,
 * identifying slots by int and shards by string id.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client.Message.Workshop;
using MVCS.Services;

namespace MVCS.Model
{
    public interface IWorkshopLevelModel
    {
        int Exp { get; }
        int NextExp { get; }
        int Level { get; }
    }

    public interface IWorkshopModel : IWorkshopLevelModel
    {
        List<WorkshopComponentData> GetComponentsByShardType(string shardType);
        List<WorkshopSlotData> Slots { get; }
        List<WorkshopSlotData> ConversionSlots { get; } 
        Dictionary<string, WorkshopComponentData> Components { get; }
        WorkshopConstants WorkshopConstants { get; }
        WorkshopConverter Converter { get; }

        string GetShardTypeByShardId(string obj);
        void ClearSlot(int slotId);
        void UseWorkshopLevelup();
        WorkshopSlotData GetClosestConversionSlot();
        WorkshopSlotData GetClosestSlot();
        int CanBeAssembledCount { get; }
        List<WorkshopConversionData> ConversionSlotsData { get; }

        void SetupSelectedSlotConversation(int slotData, bool isSource, string shardId);
    }
}
