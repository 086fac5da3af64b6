/*
 * Carries an error code and its error text as two strings.
 */
using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
	[XmlTypeAttribute(TypeName = "errorMessage")]
	[Serializable]
	public class ErrorMessage
	{
		public string code;
		public string error;
	}
}
