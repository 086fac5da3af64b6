/*
 * Carries a single int value under the XML root intBean.
 */
using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message {
	[XmlRootAttribute("intBean")]
	[Serializable]
	public class IntBean {
		public int value;
	}
}
