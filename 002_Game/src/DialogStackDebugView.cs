/*
 * Debug overlay listing the dialogs known to the menu dialog manager. Start creates one button per
 * dialog info under the button container, each bound to its info and the shared preview texture.
 * Each new button is moved to first sibling, so the last dialog ends up on top, and the container
 * itself is then moved first under its parent. The exit button destroys the whole overlay.
 */
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;
using GameUI;

public class DialogStackDebugView : MonoBehaviour
{
	[SerializeField]
	private Button _exitButton;
	[SerializeField]
	private Button _dialogButtonPrefab;
	[SerializeField]
	private RawImage _dialogTexture;
	[SerializeField]
	private GameObject _buttonLocation;

	private DialogManager _dialogManager;

	private void Start()
	{
		_dialogManager = Game.Core.MenuContext.CoreGameUI.UIRoot.DialogManager;

		var dialogInfos = _dialogManager.GetDialogInfos();
		foreach (var info in dialogInfos)
		{
			var instance = Instantiate(_dialogButtonPrefab);
			var backgroundButton = ((Component)instance).GetComponent<DialogBackgroundButton>();
			backgroundButton.SetDialogInfo(info, _dialogTexture);
			((Behaviour)instance).enabled = true;
			((Component)instance).transform.SetParent(_buttonLocation.transform, false);
			((Component)instance).TrySetActive(true);
			((Component)instance).GetComponent<RectTransform>().SetAsFirstSibling();
		}
		_buttonLocation.GetComponent<RectTransform>().SetAsFirstSibling();

		_exitButton.onClick.AddListener(() =>
		{
			Destroy(gameObject);
		});
	}
}
