using System.Xml.Serialization;
using System.Collections.Generic;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// Carries an error code, text and a list of codes; only code, error and codes travel, under
    /// protobuf tags 1–3.
    /// </summary>
    [ProtoContract]
	[XmlType("errorMessage")]
    public class ErrorMessage
    {
        [ProtoMember(1)]
		public string code;
		
		[ProtoMember(2)]
		public string error;

        [ProtoMember(3)]
        public List<string> codes;

        public ErrorMessage()
        {
        }

        /// <summary>
        /// Sets code to responseError's ToString() text and makes codes a one-item list with that
        /// same string. The error field is left unset.
        /// </summary>
        public ErrorMessage(ResponseError responseError)
        {
            code = responseError.ToString();
            codes = new List<string>
            {
                code
            };
        }

    }
}
