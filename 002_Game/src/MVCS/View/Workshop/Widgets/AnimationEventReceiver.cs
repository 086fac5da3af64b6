using strange.extensions.signal.impl;
using UnityEngine;

namespace MVCS.View.Workshop.Widgets
{
	/// <summary>
	/// Takes the animation events of its object's Animator (their string parameter) and sends them
	/// on as OnEventFired.
	/// </summary>
	public class AnimationEventReceiver : MonoBehaviour
	{
		public readonly Signal<string> OnEventFired = new Signal<string>();

		public void OnAnimationEvent(string eventName)
		{
			OnEventFired.Dispatch(eventName);
		}
	}
}
