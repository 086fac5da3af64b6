namespace Game.Actor
{
	/// <summary>
	/// Something that is told which actor it works for; null detaches it.
	/// </summary>
	public interface IActorDependent
	{
		IActor actor { set; }
	}
}
