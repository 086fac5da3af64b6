using System.Collections.Generic;
using BattleMechs.Client.Message;

namespace Game.Mail
{
	/// <summary>
	/// An inbox reward; its "presentation" parameter says how to show it, and Parameters holds all
	/// the pairs.
	/// </summary>
	public class RewardMailMessage : InboxMailMessage
	{
		public RewardMailMessage(InboxMessage msg) : base(msg)
		{
			Presentation = msg.GetParameter("presentation");
			Parameters = msg.parameters ?? new List<StringToString>();
		}

		public string Presentation { get; private set; }
		public List<StringToString> Parameters { get; private set; }
	}
}
