using System;
using BattleMechs.Client.Message;
using Game.Core;

namespace BattleMechs.Client
{
	/// <summary>
	/// Hands signed transactions (a receipt and its signature) back to the server, which pays them out.
	/// </summary>
	public class TransactionResource : AbstractResource
	{
		public TransactionResource() : base("transaction")
		{
		}

		/// <param name="battleId">The battle the transaction belongs to, or null.</param>
		public Holder Register(string battleId, string receipt, string signature, Action<VerifyPurchaseResponse> onSuccess, ErrorCallback onError)
		{
			return DoPost("register", new RegisterPurchaseMessage(receipt, signature, Store, battleId), onSuccess, onError);
		}
	}
}
