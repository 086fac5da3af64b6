using System.Xml.Serialization;

namespace BattleMechs.Client.Message.Battle.Event
{
	/// <summary>
	/// Member names are the serialized text, including the spelling LOOSE.
	/// </summary>
	[XmlRoot("battleResult")]
	public enum BattleResult 
	{
		WIN,
		DRAWN,
		LOOSE,
		// The client's names of the same results.
		Victory = WIN,
		Draw = DRAWN,
		Defeat = LOOSE
	}

	[XmlRoot("finishType")]
	public enum FinishType {
		SCORES,
		KILLS,
		TIME
	}
}
