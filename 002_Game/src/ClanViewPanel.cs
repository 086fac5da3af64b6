using GameUI;
using UnityEngine;

/// <summary>
/// The clan screen's content: it is rebuilt from the prefabs of the open tab, one of which is the
/// left panel (IClanScreenLeftPanel) and one the middle list (ClanViewPanelElementListBase).
/// </summary>
public class ClanViewPanel : MonoBehaviour
{
	[SerializeField] private Transform _content;

	public IClanScreenLeftPanel LeftPanel { get; private set; }

	public ClanViewPanelElementListBase MiddlePanel { get; private set; }

	private Transform Content
	{
		get { return _content != null ? _content : transform; }
	}

	/// <summary>
	/// Destroys the shown panels and makes the given ones (Resources paths), in order.
	/// </summary>
	public void RebuildScreen(string[] prefabs)
	{
		HideAll();
		Transform content = Content;
		for (int i = content.childCount - 1; i >= 0; i--)
		{
			GameObject child = content.GetChild(i).gameObject;
			child.transform.SetParent(null, false);
			Destroy(child);
		}
		LeftPanel = null;
		MiddlePanel = null;
		for (int i = 0; i < prefabs.Length; i++)
		{
			GameObject panel = UIUtils.InstantinateElement(prefabs[i], content);
			if (LeftPanel == null)
			{
				LeftPanel = panel.GetComponent<IClanScreenLeftPanel>();
			}
			if (MiddlePanel == null)
			{
				MiddlePanel = panel.GetComponent<ClanViewPanelElementListBase>();
			}
		}
	}

	/// <summary>
	/// Hides every panel shown.
	/// </summary>
	public void HideAll()
	{
		Transform content = Content;
		for (int i = 0; i < content.childCount; i++)
		{
			content.GetChild(i).gameObject.SetActive(false);
		}
	}
}
