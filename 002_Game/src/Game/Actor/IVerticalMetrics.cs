namespace Game.Actor
{
	/// <summary>
	/// An actor that knows how far its top and bottom lie above and below its position.
	/// </summary>
	public interface IVerticalMetrics
	{
		void GetVerticalOffsets(out float top, out float bottom);
	}
}
