/*
 * Shows a yes/no popup whose texts and background come from the GameplayYesNoPopupBehaviour passed
 * to Show. The behaviour stays held until Hide clears it, and button and background clicks go to
 * its callbacks.
 */
using Game.Localization;
using UnityEngine.UI;
using UnityEngine;

public class GameplayConfirmationPopup : MonoBehaviour {
	
	[SerializeField]
	GameplayYesNoPopupBehaviour _behaviour;
	
	[SerializeField]
	Image _background;
	
	[SerializeField]
	Button yesBtn;
	
	[SerializeField]
	Button NoBtn;
	
	[SerializeField]
	Text body;
	
	[SerializeField]
	Text yesCaption;
	
	[SerializeField]
	Text noCaption;

	public bool	Active {
		get {
			return gameObject.activeInHierarchy;
		}
	}
	
	#region Show

	public void Show(GameplayYesNoPopupBehaviour behaviour) {
		
		ApplyBehaviour(behaviour);
		gameObject.SetActive(true);
		// Moving to the last sibling draws the popup above the other UI under the same parent.
		transform.SetAsLastSibling();
	}

	#endregion

	public void Hide() {
		
		gameObject.SetActive(false);
		_behaviour = null;
	}

	public void HandleBackClick() {
		
		// Background clicks close the popup only while a behaviour is set and allows it; after
		// Hide the field is null, so later clicks do nothing.
		if(this._behaviour != null && this._behaviour.HideOnBGClick) {
			Hide();
		}
	}
	
	#region Apply values

	void ApplyBehaviour(GameplayYesNoPopupBehaviour behaviour) {
		
		_behaviour = behaviour;

		if(this._background != null) {
			_background.enabled = _behaviour.ShowBackground;
		}
		if(this.yesCaption != null) {
			yesCaption.text = _behaviour.YesText;
		}
		if(this.noCaption != null) {
			noCaption.text = _behaviour.NoText;
		}
		if(this.body != null) {
			body.text = _behaviour.Body;
		}
	}

	#endregion

	#region Handle clicks
	
	public void OnYesClick() {
		
		_behaviour.Yes();
		Hide();
	}

	/// <summary>
	/// Unlike Yes, this does not call Hide itself.
	/// </summary>
	public void OnNoClick() {
		
		_behaviour.No();
	}

	#endregion
} // class GameplayConfirmationPopup
