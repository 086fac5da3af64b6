/*
 * Carries identities as an array that XML writes as repeated identities elements, filled from a
 * list when built in code.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BattleMechs.Client
{
	[XmlTypeAttribute(TypeName = "identityList")]
	[Serializable]
	public class IdentityList
	{
		[XmlElement]
		public Message.Identity[] identities;
		
		public IdentityList()
		{
		}
		
		public IdentityList(List<Message.Identity> identities)
		{
			// ToArray copies the items, so later changes to the passed list do not reach this
			// message; a null list throws here.
			this.identities = identities.ToArray();
		}
	}
}
