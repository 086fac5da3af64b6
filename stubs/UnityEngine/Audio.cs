// Stands in for Unity's audio: sources keep their clip and settings and "play" for the clip's length of game time; nothing is heard.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AudioBehaviour : Behaviour
	{
	}

	public class AudioListener : AudioBehaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public class AudioSource : AudioBehaviour
	{
		private float _playStart;
		private bool _playing;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		/// <summary>True from Play until the clip's length has passed (always, when looping), or until Stop.</summary>
		public bool isPlaying
		{
			get
			{
				if (!_playing || clip == null)
					return false;
				return loop || Time.time - _playStart < clip.length;
			}
		}

		public void Play()
		{
			_playing = true;
			_playStart = Time.time;
		}

		public void Stop()
		{
			_playing = false;
		}

		/// <summary>A one-shot sound overlaps what is playing and doesn't change the source's state.</summary>
		public void PlayOneShot(AudioClip clip)
		{
			PlayOneShot(clip, 1f);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null)
				Debug.LogWarning("PlayOneShot was called with a null AudioClip.");
		}
	}
}
