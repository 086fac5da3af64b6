using GameUI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of the clan lists: it keeps its ClanListElementData, draws it through RefreshField, and
/// runs the data's OnRowClick when the row's button is clicked.
/// </summary>
public abstract class ClanListElementBase : BaseListElement
{
	[SerializeField] protected Text NameLabel;
	[SerializeField] protected Image ScoreIcon;
	[SerializeField] protected Text ScoreLabel;
	[SerializeField] protected Image BlueArrow;

	/// <summary>
	/// Holds the row's content; HideContent turns its children off.
	/// </summary>
	[SerializeField] protected Transform _container;

	public ClanListElementData ElementData { get; private set; }

	protected ClanListElementData ClanElementData
	{
		get { return ElementData; }
	}

	protected ClanListElementType ElementType
	{
		get { return ElementData.ElementType; }
	}

	protected string Title
	{
		get { return ElementData.Title; }
	}

	protected ClanInviteRequestUnified InviteRequest
	{
		get { return ElementData.InviteRequest; }
	}

	protected ClanProfileWrapper ClanData
	{
		get { return ElementData.ClanData; }
	}

	protected ClanPlayerProfileWrapper ClanPlayerProfileWrapperData
	{
		get { return ElementData.ClanPlayerProfileWrapperData; }
	}

	protected override void Awake()
	{
		base.Awake();
		var button = GetComponent<Button>();
		if (button != null)
		{
			button.onClick.AddListener(OnClick);
		}
	}

	/// <summary>
	/// Takes the row's data (a ClanListElementData) and draws it.
	/// </summary>
	public override void Replicate(BaseListElementData elementData)
	{
		ElementData = (ClanListElementData)elementData;
		RefreshField();
	}

	/// <summary>
	/// Draws the row from ElementData.
	/// </summary>
	protected abstract void RefreshField();

	protected void HideContent()
	{
		if (_container == null)
		{
			return;
		}
		for (int i = 0; i < _container.childCount; i++)
		{
			_container.GetChild(i).gameObject.SetActive(false);
		}
	}

	private void OnClick()
	{
		if (ElementData != null && ElementData.OnRowClick != null)
		{
			ElementData.OnRowClick(ElementData);
		}
	}
}
