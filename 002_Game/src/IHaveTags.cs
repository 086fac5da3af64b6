using System.Collections.Generic;

/// <summary>
/// An item with the shop's tags, e.g. for stacking and filters.
/// </summary>
public interface IHaveTags
{
	List<string> Tags { get; }
}
