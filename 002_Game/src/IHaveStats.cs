using System.Collections.Generic;
using BattleMechs.Client.Message;

/// <summary>
/// An item with stats to show: the brief list or the detailed one.
/// </summary>
public interface IHaveStats
{
	List<ValueWithNameAndUnit> GetStats(bool isDetailed);
}
