/*
 * Holds experience, both currency counts, a premium time delta in milliseconds and two flags. Each
 * constructor fills one group and leaves the other fields at their defaults.
 */
using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
	[XmlRootAttribute("cheat")]
	[Serializable]
	public class Cheat {
		public int experience;
		public int hardCount;
		public int softCount;
		public long premiumDeltaMillis;
		public bool disableGameCenter;
        /// <summary>
        /// No constructor sets killAll, so it stays false unless assigned directly.
        /// </summary>
        public bool killAll;

		public Cheat(int exp, int hard, int soft) {
			experience = exp;
			hardCount = hard;
			softCount = soft;
		}

		public Cheat(long millis) {
			premiumDeltaMillis = millis;
		}

		public Cheat(bool value) {
			disableGameCenter = value;
		}

		public Cheat() {
		}
	}
}
