// Stands in for ExitGames.Client.Photon.OperationResponse: a server's answer to an operation.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
	public class OperationResponse
	{
		public byte OperationCode;
		/// <summary>
		/// 0 (ErrorCode.OK) on success.
		/// </summary>
		public short ReturnCode;
		public string DebugMessage;
		public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();

		/// <summary>
		/// The parameter under this code, or null.
		/// </summary>
		public object this[byte parameterCode]
		{
			get
			{
				object value;
				return Parameters.TryGetValue(parameterCode, out value) ? value : null;
			}
			set { Parameters[parameterCode] = value; }
		}
	}
}
