using System;

namespace GameUI
{
	/// <summary>
	/// A support request topic: its localization key and the payload sent with the request.
	/// </summary>
	[Serializable]
	public class SupportTopics
	{
		public string Topic;
		public string Payload;
	}
}
