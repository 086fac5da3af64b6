using UnityEngine;

/// <summary>
/// Plays the menu's music unless the player has muted it; the choice is kept in PlayerPrefs.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MusicController : MonoBehaviour
{
	private const string MusicEnabledKey = "MusicEnabled";

	public static MusicController instance { get; private set; }

	public bool isMusicEnabled
	{
		get { return PlayerPrefs.GetInt(MusicEnabledKey, 1) == 1; }
	}

	/// <summary>
	/// Stops the music and keeps it off, or lets it play again.
	/// </summary>
	public void MuteMusic(bool mute)
	{
		PlayerPrefs.SetInt(MusicEnabledKey, mute ? 0 : 1);
		var source = GetComponent<AudioSource>();
		if (mute)
			source.Stop();
		else if (!source.isPlaying)
			source.Play();
	}

	private void Awake()
	{
		instance = this;
	}

	private void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}
}
