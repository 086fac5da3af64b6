/*
 * Startup command that instantiates the dialog prefab and parents it under the UI root, keeping
 * the prefab's local transform values.
 */
using Solvovel.App.MVCS.Commands;
using UnityEngine;
using Zenject;

namespace Solvovel.MVCS.Example
{
	public class MvcsExampleStartUpCommand : ICommand
	{
		[Inject(Id = MvcsExampleUIParts.UiRoot)]
		private Transform _uiRoot;

		[Inject(Id = MvcsExampleUIParts.Dialog)]
		private GameObject _dialogPrefab;

		public void Execute()
		{
			var dialogTrans = Object.Instantiate(_dialogPrefab);
			dialogTrans.transform.SetParent(_uiRoot, false);
		}
	}
}
