/*
 * UI widget MonoBehaviours that call OnInitialize from Awake, toggle visibility through their game
 * object, and expose serialized Text and icon references.
 */
using Solvovel.App.Components.Links;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Solvovel.App.Components.Widgets
{
	public class BaseWidget : MonoBehaviour, IChangeVisible
	{
		private void Awake()
		{
			OnInitialize();
		}
		protected virtual void OnInitialize(){}

		public void SetVisible(bool isVisible)
		{
			gameObject.TrySetActive(isVisible);
		}
	}

	public class TextWidget : BaseWidget
	{
		[SerializeField]
		public Text _value;
		[SerializeField]
		public Text _label;

		public Text Value => _value;
		public Text Label => _label;
	}

	public class IconWidget : TextWidget
	{
		[SerializeField] private ChangeIconById _icon;
		public ChangeIconById Icon => _icon;
	}
}
