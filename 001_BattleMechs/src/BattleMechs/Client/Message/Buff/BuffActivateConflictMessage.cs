/*
 * Error message derived from ErrorMessage that names two buffs by id: the current one and the new
 * one that conflicts with it.
 */
using System.Xml.Serialization;
  
namespace BattleMechs.Client.Message.Buff;
  
	[XmlType("buffActivateConflictMessage")]
	public class BuffActivateConflictMessage : ErrorMessage
	{
      
    [XmlElement("currentBuffId")]
    public BeanWithId CurrentBuffId;
    
    [XmlElement("newBuffId")]
    public BeanWithId NewBuffId;

	}
