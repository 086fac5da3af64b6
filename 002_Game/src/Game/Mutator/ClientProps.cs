using System;

namespace Game.Mutator
{
	/// <summary>
	/// Client settings that come with the quality data.
	/// </summary>
	[Serializable]
	public class ClientProps
	{
	}
}
