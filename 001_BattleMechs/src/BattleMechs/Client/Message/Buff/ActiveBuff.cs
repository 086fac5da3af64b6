/*
 * XML record of an active buff: the id inherited from BeanWithId plus a classifier, an ActiveTill
 * long and a NewBuff int.
 */
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.Buff;

	[XmlType("activeBuff")]
	public class ActiveBuff : BeanWithId
	{
		[XmlElement("classifier")]
		public string Classifier;

		[XmlElement("activeTill")]
		public long ActiveTill;

		[XmlElement("newBuff")]
		public int NewBuff;
	}
