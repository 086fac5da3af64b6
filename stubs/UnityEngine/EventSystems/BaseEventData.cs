// Stands in for Unity's AbstractEventData and BaseEventData: the data an event carries to its handlers.
namespace UnityEngine.EventSystems
{
	public abstract class AbstractEventData
	{
	}

	public class BaseEventData : AbstractEventData
	{
		public BaseEventData(EventSystem eventSystem)
		{
			System = eventSystem;
		}

		/// <summary>The event system the event belongs to (null when none was given).</summary>
		internal EventSystem System { get; private set; }
	}
}
