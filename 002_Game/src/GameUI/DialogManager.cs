using System.Collections.Generic;
using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// Keeps the stack of open dialogs under the UI root; the last opened is the active one.
	/// </summary>
	public class DialogManager : MonoBehaviour
	{
		private readonly List<DialogBehaviour> _dialogs = new List<DialogBehaviour>();

		/// <summary>
		/// Closes the active dialog as its hide button would. False when no dialog is open.
		/// </summary>
		public bool CloseActiveWindow()
		{
			_dialogs.RemoveAll(d => d == null || d.ParentWindow == null);
			if (_dialogs.Count == 0)
				return false;
			_dialogs[_dialogs.Count - 1].ParentWindow.OnHideButtonClick();
			return true;
		}

		/// <summary>
		/// The open dialogs, first opened first (the dialog stack's debug view); no background
		/// texture is kept for them.
		/// </summary>
		public List<DialogInfo> GetDialogInfos()
		{
			_dialogs.RemoveAll(d => d == null || d.ParentWindow == null);
			return _dialogs.ConvertAll(d => new DialogInfo(d, null));
		}

		internal void Register(DialogBehaviour dialog)
		{
			_dialogs.Remove(dialog);
			_dialogs.Add(dialog);
		}

		internal void Unregister(DialogBehaviour dialog)
		{
			_dialogs.Remove(dialog);
		}
	}
}
