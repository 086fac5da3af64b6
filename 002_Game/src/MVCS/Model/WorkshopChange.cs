/*
 * Gathers what one workshop update touched: level and experience, the changed components, and the
 * production and conversion slots, for listeners of the model's change signal. Each method returns
 * the same instance, so calls chain, as in Clear().UpdateExp(model).
 */
using System.Collections.Generic;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Workshop;

namespace MVCS.Model
{
  public class WorkshopChange: IWorkshopLevelModel
  {
    public int Level { get; set; }
    public int Exp { get; set; }
    public int NextExp { get; set; }
    public readonly List<WorkshopComponentData> Components = new List<WorkshopComponentData>();
    public readonly List<WorkshopSlotData> Slots = new List<WorkshopSlotData>();
    public readonly List<WorkshopSlotData> ConversionSlots = new List<WorkshopSlotData>();

    public WorkshopChange Clear()
    {
      Slots.Clear();
      Components.Clear();
      return this;
    }

    public WorkshopChange Add(WorkshopComponentData workshopComponentData)
    {
      Components.Add(workshopComponentData);
      return this;
    }

    public WorkshopChange UpdateExp(IWorkshopLevelModel levelModel)
    {
      Level = levelModel.Level;
      Exp = levelModel.Exp;
      NextExp = levelModel.NextExp;
      return this;
    }
  }
}
