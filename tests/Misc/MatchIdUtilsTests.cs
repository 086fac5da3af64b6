using System.Linq;
using Xunit;

namespace Tests.Misc
{
	/// <summary>
	/// A match id picks one spawn preset on every client: the same id gives the same index, within
	/// the count, and ids spread over the presets.
	/// </summary>
	public class MatchIdUtilsTests
	{
		[Fact]
		public void SpawnPresetIndexIsStablePerMatchIdAndSpreadsOverThePresets()
		{
			var ids = Enumerable.Range(0, 200).Select(i => "match-" + i).ToList();

			var indices = ids.Select(id => MatchIdUtils.SpawnPointPresetIndex(id, 4)).ToList();

			Assert.Equal(indices, ids.Select(id => MatchIdUtils.SpawnPointPresetIndex(id, 4)));
			Assert.All(indices, i => Assert.InRange(i, 0, 3));
			Assert.Equal(4, indices.Distinct().Count());
		}
	}
}
