/*
 * Starts the Facebook SDK once while the app runs, from whichever object wakes first. After init
 * succeeds it activates the app, and it pauses game time while the SDK hides the game.
 */
using UnityEngine;
using Facebook;

public class InitFacebook : MonoBehaviour {
	/// <summary>
	/// Static, so the flag is shared by every instance and survives scene loads; later Awake calls
	/// return early.
	/// </summary>
	static bool initCalled = false;

	void Awake() {
		if(initCalled){
			return;
		}
		initCalled = true;
		// Disabling the component stops Unity from calling its per-frame callbacks; Awake has
		// already run.
		this.enabled = false;
		UnityEngine.Debug.Log("[FACEBOOK] Try init");
		// ActivateApp runs inside the init callback, so it is called only once FB.Init reports
		// completion.
		FB.Init(() => {
			UnityEngine.Debug.Log("[FACEBOOK] Inited");
			FB.ActivateApp();
			UnityEngine.Debug.Log("[FACEBOOK] ActivateApp");
		}, (isGameShown) => {
			UnityEngine.Debug.Log("[FACEBOOK] OnHideUnity");
			// A timeScale of 0 freezes time-scaled updates while the game is hidden, and 1
			// restores normal speed.
			Time.timeScale = isGameShown ? 1 : 0;
		});
	}
}
