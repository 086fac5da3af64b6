/*
 * Carries a plain array of ints for XML under the type name intListMessage, filled from a list
 * when built in code.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BattleMechs.Client
{
	[XmlTypeAttribute(TypeName = "intListMessage")]
	[Serializable]
	public class IntList
	{
		[XmlElement]
		public int[] ints;

		public IntList()
		{
		}

		public IntList(List<int> ints)
		{
			// ToArray takes a copy, so the message keeps the list's contents as they were at
			// construction.
			this.ints = ints.ToArray();
		}
	}
}
