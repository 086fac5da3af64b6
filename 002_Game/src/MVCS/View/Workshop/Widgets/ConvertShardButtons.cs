using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.Extensions;
using MVCS.View.Gacha.Lottery.Widgets;

namespace MVCS.View.Workshop.Widgets
{
	/// <summary>
	/// The conversion screen's three buttons, one shown at a time: convert (with the conversion's
	/// price), skip (with the skip's price) while it runs, collect once it is done.
	/// </summary>
	public class ConvertShardButtons
	{
		private readonly CurrencyWaitButtonLinks _convert;
		private readonly CurrencyWaitButtonLinks _skip;
		private readonly WaitButtonLinks _collect;
		private bool _convertEnabled;

		public ConvertShardButtons(CurrencyWaitButtonLinks convert, CurrencyWaitButtonLinks skip, WaitButtonLinks collect)
		{
			_convert = convert;
			_skip = skip;
			_collect = collect;
		}

		/// <summary>
		/// Shows the convert button, taking clicks only when enabled.
		/// </summary>
		public void SetConvertButton(bool enabled)
		{
			Show(_convert);
			_convertEnabled = enabled;
			_convert.Button.May(x => x.interactable = enabled);
		}

		public void UpdateConvertButton(CurrencyCount price)
		{
			_convert.CurrencyView.SetData(price);
		}

		public void SetSkipButton()
		{
			_convertEnabled = false;
			Show(_skip);
			_skip.Button.May(x => x.interactable = true);
		}

		public void UpdateSkipButton(CurrencyCount price)
		{
			_skip.CurrencyView.SetData(price);
		}

		public void SetCollectButton()
		{
			_convertEnabled = false;
			Show(_collect);
			_collect.Button.May(x => x.interactable = true);
		}

		/// <summary>
		/// While waiting for the server, no button takes clicks.
		/// </summary>
		public void SetWaiting(bool waiting)
		{
			_convert.SetWaitState(waiting);
			_skip.SetWaitState(waiting);
			_collect.SetWaitState(waiting);
			if (!waiting)
				_convert.Button.May(x => x.interactable = _convertEnabled);
		}

		private void Show(WaitButtonLinks button)
		{
			_convert.SetVisible(button == _convert);
			_skip.SetVisible(button == _skip);
			_collect.SetVisible(button == _collect);
		}
	}
}
