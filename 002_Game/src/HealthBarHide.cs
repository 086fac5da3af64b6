/*
 * Shows this object while a player actor exists and hides it otherwise, checking once in Start and
 * then on each InstanceChangedEvent until the object is destroyed.
 */
using Game.Actor;
using UnityEngine;

public class HealthBarHide : MonoBehaviour {

	void Start () {
		
		PlayerActor.InstanceChangedEvent += ChangeActor;
		
		if(PlayerActor.instance == null) {
			Hide();
		} else{
			Show();
		}
	}

	void OnDestroy() {
		
		PlayerActor.InstanceChangedEvent -= ChangeActor;
	}

	void ChangeActor(IActor obj) {
		
		if(obj == null) {
			Hide();
		} else {
			Show();
		}
	}	

	void Show() {
		
		if(gameObject != null) {
			gameObject.SetActive(true);
		}
	}

	void Hide() {
		
		if(gameObject != null) {
			gameObject.SetActive(false);
		}
	}
} // class HealthBarHide
