using System;

/// <summary>
/// What the gameplay yes/no popup shows (body, button captions, background) and what its Yes and
/// No buttons do.
/// </summary>
[Serializable]
public class GameplayYesNoPopupBehaviour
{
	private readonly Action _onYes;
	private readonly Action _onNo;

	public GameplayYesNoPopupBehaviour(Action onYes, Action onNo)
	{
		_onYes = onYes;
		_onNo = onNo;
	}

	public string Body { get; protected set; }

	public string YesText { get; protected set; }

	public string NoText { get; protected set; }

	public bool ShowBackground { get; protected set; }

	/// <summary>
	/// Whether a click on the background hides the popup.
	/// </summary>
	public bool HideOnBGClick { get; protected set; }

	public void Yes()
	{
		if (_onYes != null)
		{
			_onYes();
		}
	}

	public void No()
	{
		if (_onNo != null)
		{
			_onNo();
		}
	}
}
