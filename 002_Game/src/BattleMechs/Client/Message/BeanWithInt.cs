/*
 * Carries a single int value along with the analytics bundle and completed-quest list inherited
 * from AbstractMessage.
 */
using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
	[XmlTypeAttribute(TypeName = "beanWithInt")]
	[Serializable]
	public class BeanWithInt: AbstractMessage
	{
		public int value;
		
		public BeanWithInt() {}
		
		public BeanWithInt(int value) : this() {
			this.value = value;
		}
	}
}
