using System;
using System.Collections.Generic;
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
    private WorkshopConstants _constants;

    /// <summary>
    /// Takes the exchange table of the workshop's constants; row and column are the source and
    /// target tiers, counted from 1.
    /// </summary>
    public void ApplyConstants(WorkshopConstants constants)
    {
      _constants = constants;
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

    /// <summary>
    /// The conversion that gives targetAmount target shards: the source shards it takes (whole
    /// shards, rounded up), its soft price and its time. The source shards' worth is their server
    /// sell price (hard counted in soft by the exchange rate) times the sell price modifier; the
    /// price is the commission on that worth, at least the minimum price, and the time is the worth
    /// times the time modifier, in seconds. Null when the tiers have no rate.
    /// </summary>
    public WorkshopConversionMessage CalculateConversionValues(WorkshopComponentMessage source, WorkshopComponentMessage target, int targetAmount, Price sourcePrice)
    {
      var rate = Rate(source.Tier, target.Tier);
      if (rate <= 0 || _constants == null)
      {
        return null;
      }
      var sourceAmount = (int)Math.Ceiling(targetAmount / rate - 1e-9);
      long soft;
      long hard;
      sourcePrice.Money.TryGetValue(Price.CurrencyType.SOFT, out soft);
      sourcePrice.Money.TryGetValue(Price.CurrencyType.HARD, out hard);
      var worth = sourceAmount * (soft + hard * _constants.HardToSoftExchangeRate) * _constants.SellPriceModifier;
      var price = Math.Max(_constants.MinConversionPrice, (long)Math.Ceiling(worth * _constants.Commission));
      return new WorkshopConversionMessage
      {
        SourceShardId = source.ShardId,
        SourceShardAmount = sourceAmount,
        TargetShardId = target.ShardId,
        TargetShardAmount = targetAmount,
        DurationSec = (long)Math.Ceiling(worth * _constants.TimeModifier),
        PurchasePrice = new List<IdWithLong> { new IdWithLong { id = Price.CurrencyType.SOFT.ToString(), value = price } }
      };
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
