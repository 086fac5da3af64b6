using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the sprites an Image on its object can show, each under an id; the statics switch the
/// Image of a given object to the sprite of an id.
/// </summary>
public class ChangeIconById : MonoBehaviour
{
	[Serializable]
	public class IconById
	{
		public string Id;
		public Sprite Icon;
	}

	[SerializeField]
	private IconById[] _icons = new IconById[0];

	/// <summary>
	/// Shows the sprite of the id. False, with the image left as it was, when the object has no
	/// ChangeIconById or Image, or the id is not among its icons.
	/// </summary>
	public static bool Change(string id, GameObject target)
	{
		if (target == null)
			return false;
		var changer = target.GetComponent<ChangeIconById>();
		var image = target.GetComponent<Image>();
		if (changer == null || image == null)
			return false;
		foreach (var icon in changer._icons)
		{
			if (icon != null && icon.Id == id)
			{
				image.sprite = icon.Icon;
				return true;
			}
		}
		return false;
	}

	public static bool Change(GameObject target, string id)
	{
		return Change(id, target);
	}

	/// <summary>
	/// Shows this object's sprite of the id, or of the fallback id when the id has none.
	/// </summary>
	public bool Change(string id, string fallbackId)
	{
		return Change(id, gameObject) || Change(fallbackId, gameObject);
	}

	/// <summary>
	/// As Change; the image is enabled when its sprite changed and disabled when it did not.
	/// </summary>
	public static bool ChangeOrDisable(string id, GameObject target)
	{
		var changed = Change(id, target);
		var image = target != null ? target.GetComponent<Image>() : null;
		if (image != null)
			image.enabled = changed;
		return changed;
	}

	/// <summary>
	/// As Change; the object is activated when its sprite changed and deactivated when it did not.
	/// </summary>
	public static bool ChangeOrDeactivate(string id, GameObject target)
	{
		var changed = Change(id, target);
		if (target != null)
			target.SetActive(changed);
		return changed;
	}
}
