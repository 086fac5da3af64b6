using UnityEngine.UI;

/// <summary>
/// Shard helpers over ShardsService for views.
/// </summary>
public static class ShardsServiceExtensions
{
	/// <summary>
	/// Writes the shard's localized name into the label (upper case unless asked otherwise); a
	/// missing label is skipped.
	/// </summary>
	public static void SetShardLocalizedName(this ShardsService service, Text label, string shardId, bool upperCase = true)
	{
		if (label != null)
			label.text = service.GetShardEntityName(shardId, upperCase);
	}
}
