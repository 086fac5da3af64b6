/*
 * Starts loading the level named by levelName asynchronously when the component starts.
 */
using UnityEngine;

public class LoadLevelOnStart : MonoBehaviour {

	public string levelName = null;

	void Start()
    {
		Application.LoadLevelAsync(levelName);
	}
}
