using UnityEngine;

/// <summary>
/// The spectator's HUD panel, shown when the player watches the match with no mech left to
/// take (GameplayUIPauseMenu).
/// </summary>
public class SpectatorUI : MonoBehaviour
{
	[SerializeField]
	private GameObject _panel;

	public bool IsShown
	{
		get { return Panel.activeSelf; }
	}

	private GameObject Panel
	{
		get { return _panel != null ? _panel : gameObject; }
	}

	public void Show()
	{
		Panel.SetActive(true);
	}

	public void Hide()
	{
		Panel.SetActive(false);
	}
}
