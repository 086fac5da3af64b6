using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message {
    public class AbstractMessage {
		/// <summary>
		/// When this is left null, XmlSerializer leaves the element out of the output.
		/// </summary>
		public AnalyticBundle analyticBundle;
    }

	public class AnalyticBundle {
        public String source;

		public AnalyticBundle() {
		}

		public AnalyticBundle(string source) {
			this.source = source;
		}
	}
}
