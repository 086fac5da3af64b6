/*
 * Base message that carries one string id. The factory builds it and also attaches an analytics
 * source.
 */
using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
	[XmlTypeAttribute(TypeName = "beanWithId")]
	[Serializable]
	public class BeanWithId : AbstractMessage
	{
		public String id;
		
		public BeanWithId() {}

        public BeanWithId(string id) : this() {
			this.id = id;
		}

        public static BeanWithId getMessage(String id, String source) {
            var result = new BeanWithId(id);

			// A null or empty source leaves analyticBundle null: getMessage("m1", "") carries only
			// the id, while getMessage("m1", "shop") also sets source to "shop".
			if(!String.IsNullOrEmpty(source)) {
				result.analyticBundle = new AnalyticBundle(source);
			} 

			return result;
		}
	}
}
