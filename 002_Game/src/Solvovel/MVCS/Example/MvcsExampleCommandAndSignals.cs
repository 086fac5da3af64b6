/*
 * Example signals and command. The ask command makes the model publish its next message, and the
 * happened signal carries that message as a string.
 */
using Solvovel.App.MVCS.Commands;
using strange.extensions.signal.impl;
using Zenject;

namespace Solvovel.MVCS.Example
{
	public class MvcsExampleAskWhatsUpCommand : ICommand
	{
		[Inject]
		private MvcsExampleWhatHappendModel _model;

		public void Execute()
		{
			_model.WhatsUp();
		}
	}

	public class MvcsExampleStartUpSignal : Signal
	{
		
	}
	public class MvcsExampleSmthingHappendSignal : Signal<string>
	{
		
	}
	public class MvcsExampleAskWhatsUpSignal : Signal
	{
		
	}
}
