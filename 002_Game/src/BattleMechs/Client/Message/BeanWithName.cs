/*
 * Carries a single name string, read from or written to a beanWithName XML root.
 */
using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
	[XmlRootAttribute("beanWithName")]
	[Serializable]
	public class BeanWithName {
		public String name;
		
		public BeanWithName() {}
		
		public BeanWithName(string name) : this() {
			this.name = name;
		}
	}
}
