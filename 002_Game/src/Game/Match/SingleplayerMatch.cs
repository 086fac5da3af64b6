namespace Game.Match
{
	/// <summary>
	/// An offline match: nothing to connect to, so it starts with the scene.
	/// </summary>
	public abstract class SingleplayerMatch : Match
	{
		protected override void Start()
		{
			base.Start();
			MatchStarted();
		}
	}
}
