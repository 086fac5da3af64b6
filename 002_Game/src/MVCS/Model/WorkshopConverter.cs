using System;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Workshop;

namespace MVCS.Model
{
  /// <summary>
  /// Simulates the workshop's shard conversion with the server's constants: the exchange table
  /// says how many shards of one tier a shard of another tier gives.
  /// </summary>
  public class WorkshopConverter
  {
    private Double2DListMessage _rates;

    /// <summary>
    /// Takes the exchange table of the workshop's constants; row and column are the source and
    /// target tiers, counted from 1.
    /// </summary>
    public void ApplyConstants(WorkshopConstants constants)
    {
      _rates = constants != null ? constants.Double2DListMessage : null;
    }

    /// <summary>
    /// The whole target shards the source shards give (fractions are dropped); 0 when the table
    /// has no rate for the two tiers.
    /// </summary>
    public long CalcTargetShardsAmount(int sourceTier, long sourceAmount, int targetTier)
    {
      var rate = Rate(sourceTier, targetTier);
      if (rate <= 0 || sourceAmount <= 0)
      {
        return 0;
      }
      return (long)Math.Floor(sourceAmount * rate);
    }

    private double Rate(int sourceTier, int targetTier)
    {
      if (_rates == null || _rates.Lists == null || sourceTier < 1 || targetTier < 1 || sourceTier > _rates.Lists.Count)
      {
        return 0;
      }
      var row = _rates.Lists[sourceTier - 1];
      if (row == null || row.Doubles == null || targetTier > row.Doubles.Count)
      {
        return 0;
      }
      return row.Doubles[targetTier - 1];
    }
  }
}
