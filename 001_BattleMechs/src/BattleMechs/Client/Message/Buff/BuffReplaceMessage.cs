/*
 * XML request naming an old buff id and a new buff id.
 */
using System.Xml.Serialization;
  
namespace BattleMechs.Client.Message.Buff;
  
	[XmlType("buffReplaceMessage")]
	public class BuffReplaceMessage 
	{
    [XmlElement("oldBuffId")]
    public BeanWithId OldBuffId;

    [XmlElement("newBuffId")]
    public BeanWithId NewBuffId;


    /// <summary>
    /// XmlSerializer needs this public parameterless constructor to create the object when it reads
    /// XML.
    /// </summary>
    public BuffReplaceMessage()
    {
    }

    /// <summary>
    /// The parameters share the field names, so the body must write this. to reach the fields. Each
    /// string is wrapped in a new BeanWithId.
    /// </summary>
    public BuffReplaceMessage(string OldBuffId, string NewBuffId)
    {
      this.OldBuffId = new BeanWithId(OldBuffId);
      this.NewBuffId = new BeanWithId(NewBuffId);
    }
  }
