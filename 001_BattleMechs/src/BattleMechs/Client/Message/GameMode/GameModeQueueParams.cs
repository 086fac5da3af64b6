/*
 * Display and queue settings for one game mode queue. The XML uses lower camel case names, and the
 * MessagePack keys are the C# member names.
 */
using MessagePack;
using System.Xml.Serialization;
using System.Collections.Generic;
namespace BattleMechs.Client.Message.GameMode
{
	[MessagePackObject(true)]
	[XmlType("gameModeQueueParams")]
	public class GameModeQueueParams
	{
		[XmlElement("leagueScoresEnabled")]
		public bool LeagueScoresEnabled;
		[XmlElement("newEnabled")]
		public bool NewEnabled;
		[XmlElement("pictureId")]
		public string PictureId;
		[XmlElement("descriptionKey")]
		public string DescriptionKey;
		[XmlElement("buttonKey")]
		public string ButtonKey;
		[XmlElement("colorScheme")]
		public string ColorScheme;
		/// <summary>
		/// Nullable, so a missing finish time stays null and is not read as zero.
		/// </summary>
		[XmlElement("timeFinishMs")]
		public long? TimeFinishMs;
		[XmlElement("iconSize")]
		public string IconSize;
		[XmlElement("showTimer")]
		public bool ShowTimer;
		[XmlElement("gameType")]
		public string GameType;
		/// <summary>
		/// XmlElement on a list writes each mode as its own repeated modes element, with no wrapper
		/// element around them.
		/// </summary>
		[XmlElement("modes")]
		public System.Collections.Generic.List<string> Modes;
	}
}
