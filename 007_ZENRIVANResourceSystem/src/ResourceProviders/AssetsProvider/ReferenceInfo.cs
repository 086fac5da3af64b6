/*
 * Pairs a referrer with the request key it used. Two instances count as equal when both keys match
 * and both hold the same referrer instance.
 */
namespace ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider
{
	public class ReferenceInfo
	{
		public IReferrer Referrer  { get; private set;}
		public string RequestKey { get; private set; }

		public ReferenceInfo(IReferrer referrer, string requestKey)
		{
			Referrer = referrer;
			RequestKey = requestKey;
		}

		#region Object

		public override bool Equals(object obj)
		{
			var my = obj as ReferenceInfo;
			if (my == null)
				return false;

			return RequestKey == my.RequestKey && Referrer == my.Referrer;
		}

		#endregion
	}
}
