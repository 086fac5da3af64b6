using UnityEngine;

/// <summary>
/// Plays the interface sounds (clips "Sounds/UI/&lt;UISounds name&gt;" from Resources) unless the
/// player has muted them; the choice is kept in PlayerPrefs.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class UISoundsController : MonoBehaviour
{
	private const string SoundEnabledKey = "UISoundsEnabled";
	private const string ClipsPath = "Sounds/UI/";

	public static UISoundsController instance { get; private set; }

	public bool isSoundEnabled
	{
		get { return PlayerPrefs.GetInt(SoundEnabledKey, 1) == 1; }
	}

	public void MuteSound(bool mute)
	{
		PlayerPrefs.SetInt(SoundEnabledKey, mute ? 0 : 1);
		if (mute)
			GetComponent<AudioSource>().Stop();
	}

	/// <summary>
	/// Plays the sound once; nothing while muted, for None, or when its clip is missing.
	/// </summary>
	public void PlaySound(UISounds sound)
	{
		if (!isSoundEnabled || sound == UISounds.None)
			return;
		var clip = Resources.Load<AudioClip>(ClipsPath + sound);
		if (clip != null)
			GetComponent<AudioSource>().PlayOneShot(clip);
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
