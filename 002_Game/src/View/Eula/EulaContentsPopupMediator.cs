/*
 * Loads the EULA text for its popup. Each Requested event cancels any pending request and starts a
 * new EulaService load for the popup's URL. Success pushes the text into the popup. A failure only
 * clears the request, so the next Requested retries. TimedOut and mediator removal cancel what is
 * pending.
 */
using System;
using Solvovel.App.MVCS.Mediation;
using RSG;
using Zenject;

namespace View.Eula
{
    public class EulaContentsPopupMediator : IMediator
    {
        [Inject] EulaContentsPopup _view;

        IPromise<string> _request;

        public void OnRegister()
        {
            _view.Requested += LoadDocument;
            _view.TimedOut += CancelRequest;
        }

        public void OnRemove()
        {
            _view.Requested -= LoadDocument;
            _view.TimedOut -= CancelRequest;
            // Cancels any load still pending when the mediator is removed.
            CancelRequest();
        }

        void LoadDocument()
        {   
            // Cancelling first keeps at most one request alive across repeated Requested events.
            CancelRequest();
            _request = EulaService.Load(_view.Url);
            // Load may return null; then no callbacks are attached and _request stays null.
            if (_request != null)
                _request.Done(OnLoaded, OnLoadingFailed);
        }

        void CancelRequest()
        {
            if (_request != null)
            {
                _request.Cancel();
                _request = null;
            }
        }

        void OnLoaded(string contents)
        {
            _view.SetContents(contents);
            _request = null;
        }

        void OnLoadingFailed(Exception exception)
        {
            // Failure is not shown here; the popup's own retry loop or timeout decides what the
            // user sees.
            _request = null;
        }
    }
}
