using System.IO;
using JsonFx.Json;

namespace Game.Core.Mock
{
	/// <summary>
	/// A match saved by the developer to be played again without matchmaking: the map it is played
	/// on and the match prefab put in there. Kept as JSON (CheatsSavedMatchesContainer).
	/// </summary>
	public class FakeMatchInfo
	{
		/// <summary>
		/// The map scene.
		/// </summary>
		public string Location;

		/// <summary>
		/// The Resources path of the match prefab.
		/// </summary>
		public string MatchPrefab;

		public static string Serialize(FakeMatchInfo info)
		{
			return JsonWriter.Serialize(info);
		}

		public static FakeMatchInfo Deserialize(string json)
		{
			return new JsonReader(new StringReader(json), new JsonReaderSettings()).Deserialize<FakeMatchInfo>();
		}
	}
}
