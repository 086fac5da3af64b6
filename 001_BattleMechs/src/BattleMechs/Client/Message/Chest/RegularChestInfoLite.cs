/*
 * Regular chest state readable as XML and as MessagePack: the capacity and current count, a server
 * delta time, an open duration and the video ad state.
 */
using System.Xml.Serialization;
  
namespace BattleMechs.Client.Message.Chest;
  
	[XmlType("regularChestInfoLite")]
	[MessagePack.MessagePackObject(true)]
  public class RegularChestInfoLite
  {
    [XmlElement("chestType")]
    public string ChestType;
    
    [XmlElement("serverDeltaTime")]
    public long ServerDeltaTime;
    
    [XmlElement("capacity")]
    public int Capacity;
    
    [XmlElement("currentCount")]
		public int CurrentCount;

    /// <summary>
    /// OpenDuration is the one field that ChestInfoLite lacks.
    /// </summary>
    [XmlElement("openDuration")]
		public long OpenDuration;

		[XmlElement("videoAdStateMessage")]
		public VideoAdStateMessage VideoAdStateMessage;
  }
