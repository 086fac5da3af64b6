namespace Game.Snapshot
{
	/// <summary>
	/// What a snapshot agent renders: the picture's width and height in pixels; subclasses add the
	/// data of their view.
	/// </summary>
	public class SnapshotSettings
	{
		public int w;
		public int h;
	}
}
