/*
 * JSON-mapped text term with its texts keyed by string.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace Game.Inbox.Notifications
{
	public class TextTerm
	{
		[JsonName("term")]
		public string Term;

		[JsonName("text")]
		public Dictionary<string, string> Text;
	}
}
