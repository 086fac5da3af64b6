/*
 * Example model that publishes its messages one per call in a loop. For example, the fourth call
 * finds _index at 3, resets it to 0 and sends the first message again.
 */
using System.Collections.Generic;
using Zenject;

namespace Solvovel.MVCS.Example
{
	public class MvcsExampleWhatHappendModel
	{
		[Inject]
		private MvcsExampleSmthingHappendSignal _onSmthingHappend;

		private int _index;

		private List<string> _happends = new List<string>()
		{
			"Static fields is new IoC",
			"Hi penetration architecture is good",
			"Glasses make you awesome"
		};

		public void WhatsUp()
		{
			if (_index >= _happends.Count)
			{
				_index = 0;
			}
			_onSmthingHappend.Dispatch(_happends[_index]);
			_index++;
		}
	}
}
