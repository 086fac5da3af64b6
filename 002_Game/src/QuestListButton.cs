/*
 * Shows one of three buttons for a quest list entry, chosen by accessibility and by whether the
 * badge count is positive. Changing Badge or Accessible redraws only when the value actually
 * differs, and Awake draws the starting state.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestListButton : MonoBehaviour
{
	[SerializeField]
	private Button _withoutBadge;

	[SerializeField]
	private Button _withBadge;

	[SerializeField]
	private Button _disabled;

	[SerializeField]
	private Text _badge;

	private int _value;

	private bool _isAccessible;

	public int Badge
	{
		get
		{
			return this._value;
		}
		set
		{
			if (this._value != value)
			{
				this._value = value;
				this.UpdateView();
			}
		}
	}

	public bool Accessible
	{
		get
		{
			return this._isAccessible;
		}
		set
		{
			if (this._isAccessible != value)
			{
				this._isAccessible = value;
				this.UpdateView();
			}
		}
	}

	public void Awake()
	{
		this.UpdateView();
	}

	public void OnDestroy()
	{
		this._withoutBadge = null;
		this._withBadge = null;
		this._disabled = null;
		this._badge = null;
	}

	private void UpdateView()
	{
		// Exactly one button is active: for example, a count of 3 while accessible shows
		// _withBadge, and any count while inaccessible shows _disabled.
		this._withBadge.gameObject.SetActive(this._value > 0 && this.Accessible);
		this._withoutBadge.gameObject.SetActive(this._value <= 0 && this.Accessible);
		this._disabled.gameObject.SetActive(!this.Accessible);
		this._badge.text = UIUtils.GetStringWithUpperLimit(this._value, 11L);
	}
}
