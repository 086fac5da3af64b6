// Stands in for Unity's animation: Animator keeps its parameters and current state, Animation and curves keep their clips and keys; nothing moves.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal int Hash;
		internal float Time;

		public int fullPathHash
		{
			// Gives the hash of the name exactly as passed to Play, such as StringToHash("Idle"),
			// whereas Unity's fullPathHash hashes the layer-qualified path such as "Base
			// Layer.Idle".
			get { return Hash; }
		}
	}

	/// <summary>Keeps parameters (bools, floats, ints, triggers) and the state last played.</summary>
	public class Animator : Behaviour
	{
		[NonSerialized]
		private readonly Dictionary<int, object> _parameters = new Dictionary<int, object>();
		[NonSerialized]
		private readonly Dictionary<int, float> _stateTimes = new Dictionary<int, float>();

		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		public bool IsInPlayback { get; private set; }

		/// <summary>The hash Unity uses for state and parameter names (CRC-32 of the UTF-8 name).</summary>
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFFu;
			foreach (var b in Encoding.UTF8.GetBytes(name ?? string.Empty))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
			}
			return (int)(crc ^ 0xFFFFFFFFu);
		}

		private int _state;
		private float _stateTime;

		public void Play(string stateName)
		{
			Play(StringToHash(stateName), -1, 0f);
		}

		public void Play(string stateName, int layer)
		{
			Play(StringToHash(stateName), layer, 0f);
		}

		public void Play(int stateNameHash)
		{
			Play(stateNameHash, -1, 0f);
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			Play(StringToHash(stateName), layer, normalizedTime);
		}

		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			// The stub keeps one current state for the whole animator: layer is ignored, and any
			// layerIndex returns it, whereas Unity keeps a state per layer.
			_state = stateNameHash;
			_stateTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { Hash = _state, Time = _stateTime };
		}

		/// <summary>Advances the current state's time by deltaTime (at the animator's speed).</summary>
		public void Update(float deltaTime)
		{
			// Only the time moves here: parameters never cause transitions and a trigger stays set
			// until ResetTrigger, whereas Unity's Update runs the state machine and consumes
			// triggers.
			_stateTime += deltaTime * speed;
		}

		public void StartPlayback()
		{
			IsInPlayback = true;
		}

		public void SetTrigger(string name)
		{
			_parameters[StringToHash(name)] = true;
		}

		public void SetTrigger(int id)
		{
			_parameters[id] = true;
		}

		public void ResetTrigger(string name)
		{
			_parameters[StringToHash(name)] = false;
		}

		public void ResetTrigger(int id)
		{
			_parameters[id] = false;
		}

		public void SetBool(string name, bool value)
		{
			_parameters[StringToHash(name)] = value;
		}

		public void SetBool(int id, bool value)
		{
			_parameters[id] = value;
		}

		public void SetFloat(string name, float value)
		{
			_parameters[StringToHash(name)] = value;
		}

		public void SetFloat(int id, float value)
		{
			_parameters[id] = value;
		}

		public void SetInteger(string name, int value)
		{
			_parameters[StringToHash(name)] = value;
		}

		public void SetInteger(int id, int value)
		{
			_parameters[id] = value;
		}
	}

	public class AnimationClip : Object
	{
		public float length { get; set; }
		public bool isLooping { get; set; }
	}

	public class TrackedReference
	{
	}

	/// <summary>A clip's playback in an Animation: time runs with game time while it plays.</summary>
	public sealed class AnimationState : TrackedReference
	{
		private readonly AnimationClip _clip;
		private float _startTime;
		private float _startOffset;

		internal AnimationState(AnimationClip clip)
		{
			_clip = clip;
		}

		internal bool Playing { get; set; }

		public string name
		{
			get { return _clip.name; }
		}

		public float length
		{
			get { return _clip.length; }
		}

		/// <summary>
		/// Speed scales all time since the last start: 2 s into play at speed 1, setting speed 2
		/// makes time read 4 at once, whereas in Unity speed affects only later time.
		/// </summary>
		public float speed { get; set; } = 1f;

		public float time
		{
			get { return Playing ? _startOffset + (Time.time - _startTime) * speed : _startOffset; }
			set
			{
				_startOffset = value;
				_startTime = Time.time;
			}
		}

		internal bool Finished
		{
			get { return !_clip.isLooping && (speed >= 0f ? time >= length : time <= 0f); }
		}

		internal void Start()
		{
			time = speed >= 0f ? 0f : length;
			Playing = true;
		}
	}

	/// <summary>The legacy animation component: plays its clips by name; a clip stops playing once its length has passed.</summary>
	public class Animation : Behaviour
	{
		[SerializeField]
		private List<AnimationClip> _clips = new List<AnimationClip>();
		[SerializeField]
		private AnimationClip _clip;
		[NonSerialized]
		private Dictionary<string, AnimationState> _states;

		/// <summary>The default clip (serialized, as Unity's is).</summary>
		public AnimationClip clip
		{
			get { return _clip; }
			set { _clip = value; }
		}

		private Dictionary<string, AnimationState> States
		{
			get
			{
				if (_states == null)
				{
					_states = new Dictionary<string, AnimationState>();
					foreach (var c in _clips)
						_states[c.name] = new AnimationState(c);
					if (clip != null && !_states.ContainsKey(clip.name))
						_states[clip.name] = new AnimationState(clip);
				}
				return _states;
			}
		}

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				return States.TryGetValue(name, out state) ? state : null;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (var state in States.Values)
				{
					if (state.Playing && !state.Finished)
						return true;
				}
				return false;
			}
		}

		public bool Play()
		{
			return clip != null && Play(clip.name);
		}

		public bool Play(string animation)
		{
			var state = this[animation];
			if (state == null)
				return false;
			// Playing the clip that is already playing restarts it from its start, whereas Unity's
			// Play leaves a playing clip's time as it is and only stops the others.
			Stop();
			state.Start();
			return true;
		}

		public void Stop()
		{
			foreach (var state in States.Values)
				state.Playing = false;
		}
	}

	[Serializable]
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
			inTangent = 0f;
			outTangent = 0f;
		}
	}

	/// <summary>A curve through its keys, Hermite-interpolated with the keys' tangents; clamped outside the keys.</summary>
	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys = new Keyframe[0];

		public AnimationCurve()
		{
		}

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys ?? new Keyframe[0];
		}

		public float Evaluate(float time)
		{
			if (keys.Length == 0)
				return 0f;
			if (time <= keys[0].time)
				return keys[0].value;
			var last = keys[keys.Length - 1];
			if (time >= last.time)
				return last.value;
			int i = 1;
			while (keys[i].time < time)
				i++;
			var a = keys[i - 1];
			var b = keys[i];
			float dt = b.time - a.time;
			if (dt <= 0f)
				return b.value;
			float t = (time - a.time) / dt;
			float t2 = t * t, t3 = t2 * t;
			return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * dt * a.outTangent
				+ (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * dt * b.inTangent;
		}
	}

	[Serializable]
	public struct GradientColorKey
	{
		public Color color;
		public float time;
	}

	[Serializable]
	public struct GradientAlphaKey
	{
		public float alpha;
		public float time;
	}

	/// <summary>Colors and alphas blended linearly between their keys.</summary>
	[Serializable]
	public class Gradient
	{
		public GradientColorKey[] colorKeys = { new GradientColorKey { color = Color.white, time = 0f }, new GradientColorKey { color = Color.white, time = 1f } };
		public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey { alpha = 1f, time = 0f }, new GradientAlphaKey { alpha = 1f, time = 1f } };

		public Color Evaluate(float time)
		{
			var color = Blend(colorKeys.Length, i => colorKeys[i].time, i => (Vector4)colorKeys[i].color, time);
			var alpha = Blend(alphaKeys.Length, i => alphaKeys[i].time, i => new Vector4(alphaKeys[i].alpha, 0f, 0f, 0f), time);
			return new Color(color.x, color.y, color.z, alphaKeys.Length > 0 ? alpha.x : 1f);
		}

		private static Vector4 Blend(int count, Func<int, float> timeAt, Func<int, Vector4> valueAt, float time)
		{
			if (count == 0)
				return new Vector4(1f, 1f, 1f, 1f);
			if (time <= timeAt(0))
				return valueAt(0);
			for (int i = 1; i < count; i++)
			{
				if (time <= timeAt(i))
				{
					float span = timeAt(i) - timeAt(i - 1);
					float t = span > 0f ? (time - timeAt(i - 1)) / span : 1f;
					return valueAt(i - 1) * (1f - t) + valueAt(i) * t;
				}
			}
			return valueAt(count - 1);
		}
	}
}
