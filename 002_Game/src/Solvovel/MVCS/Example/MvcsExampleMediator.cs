/*
 * Links the example view to the model through signals: a button click dispatches the ask signal,
 * and each happened message is shown on the view.
 */
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using Solvovel.CMasterWrapper;
using UnityEngine;
using Zenject;
using IDisposable = System.IDisposable;

namespace Solvovel.MVCS.Example
{
	public class MvcsExampleMediator : IMediator
	{
		[Inject]
		private MvcsExampleView _view;

		[Inject]
		private MvcsExampleSmthingHappendSignal _onSmthingHappend;

		[Inject]
		private MvcsExampleAskWhatsUpSignal _askWhatsUpSignal;

		private DisposableCollection _disposables = new DisposableCollection();

		public void OnRegister()
		{
			// Each mapping's disposable is collected so that OnRemove can detach both listeners at
			// once.
			_disposables += _onSmthingHappend.MapListener<string>(SmthHappendHandler);
			_disposables += _view.OnAskWhatsupClicked.MapListener(AskHandler);
		}

		private void AskHandler()
		{
			_askWhatsUpSignal.Dispatch();
		}

		private void SmthHappendHandler(string whatHappend)
		{
			_view.ShowWhatHappends(whatHappend);
		}

		public void OnRemove()
		{
			_disposables.Dispose();
		}
	}
}
