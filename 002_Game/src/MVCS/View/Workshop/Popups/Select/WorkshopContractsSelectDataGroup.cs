/*
 * Binds pairs of shard data and contract messages to WorkshopContractSelectItem rows in the
 * picker.
 */
using MVCS.Model;
using Solvovel.App.Components.Links.DataGroup;

namespace MVCS.View.Workshop.Popups.Select
{
    public class WorkshopContractsSelectDataGroup : DataGroup<RSG.Tuple<WorkshopComponentData, BattleMechs.Client.Message.Workshop.WorkshopComponentItemsMessage>, WorkshopContractSelectItem>
    {
    }
}
