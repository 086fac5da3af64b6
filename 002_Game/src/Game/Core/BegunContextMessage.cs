using System;
using Game.Mail;

namespace Game.Core
{
	/// <summary>
	/// Posted by App each time a context has begun; ContextType names which one.
	/// </summary>
	public class BegunContextMessage : MailMessage
	{
		public BegunContextMessage(Type contextType)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<BegunContextMessage>())
		{
			ContextType = contextType;
		}

		public Type ContextType { get; private set; }
	}
}
