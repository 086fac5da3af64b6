namespace Game.Network
{
	/// <summary>
	/// Parameter keys of a hangar request and its answer; each value must stay unique.
	/// </summary>
	public static class ParameterCode
	{
		public const byte REQUEST_ID = 1;
		public const byte REQUEST_NUMBER = 2;
		public const byte DATA = 3;
		public const byte SESSION_ID = 4;
	}
}
