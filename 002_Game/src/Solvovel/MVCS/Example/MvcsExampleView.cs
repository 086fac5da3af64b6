/*
 * Example view that finds its text and button through LinkNode keys, forwards clicks as
 * OnAskWhatsupClicked, and shows the messages the mediator passes in.
 */
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using Solvovel.App.Components.Links;
using Solvovel.App.Components.Links.Common;
using Solvovel.CMasterWrapper;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Zenject;

namespace Solvovel.MVCS.Example
{
	public class MvcsExampleView : UnityView
	{
		private DisposableCollection _disposables = new DisposableCollection();
		public readonly Signal OnAskWhatsupClicked = new Signal();

		private LinkNode _links = new LinkNode();

		/// <summary>
		/// These properties look up their key on every access, and LinkNode serves repeated lookups
		/// from its cache.
		/// </summary>
		private Text WhatHappendText => _links.GetComponent<Text>("#what-happend-text");
		private ButtonLinks AskButton => _links.RequireLinks<ButtonLinks>("#whats-up-button");
		private Text AskButtonLabel => _links.GetComponent<Text>("#whats-up-button#label");

		protected override void OnRegister()
		{
			base.OnRegister();
			// The link tree has to be built before any of the key properties above are read.
			_links.SetRoot(this.gameObject.transform);
			// The stored disposable lets OnRemove detach the click forwarding.
			_disposables += AskButton.OnClick.MapListener(OnAskWhatsupClicked.Dispatch);
			AskButtonLabel.text = "SUP??!";

		}

		public void ShowWhatHappends(string whatHappend)
		{
			WhatHappendText.text = whatHappend;
		}

		protected override void OnRemove()
		{
			_disposables.Dispose();
			base.OnRemove();
		}
	}
}
