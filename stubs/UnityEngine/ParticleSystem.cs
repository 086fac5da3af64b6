// Stands in for Unity's ParticleSystem: keeps its settings, play state and emitted particles; nothing is simulated or drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ParticleSystemStopBehavior
	{
		StopEmittingAndClear = 0,
		StopEmitting = 1
	}

	public class ParticleSystem : Component
	{
		[SerializeField]
		private Color _startColor = Color.white;
		[SerializeField]
		private float _startSize = 1f;
		[SerializeField]
		private float _startSpeed = 5f;
		[SerializeField]
		private float _startLifetime = 5f;
		[SerializeField]
		private bool _emissionEnabled = true;
		[SerializeField]
		private float _rateOverTime = 10f;
		[SerializeField]
		private Vector3 _rotationMultiplier;
		[System.NonSerialized]
		private List<Particle> _particles = new List<Particle>();
		private bool _playing;

		public struct MinMaxGradient
		{
			public Color color;

			public MinMaxGradient(Color color)
			{
				this.color = color;
			}

			public static implicit operator MinMaxGradient(Color color)
			{
				return new MinMaxGradient(color);
			}
		}

		/// <summary>The main settings; writing through a copy changes the system, as in Unity.</summary>
		public struct MainModule
		{
			private readonly ParticleSystem _system;

			internal MainModule(ParticleSystem system)
			{
				_system = system;
			}

			public MinMaxGradient startColor
			{
				get { return _system._startColor; }
				set { _system._startColor = value.color; }
			}

			public float startLifetimeMultiplier
			{
				get { return _system._startLifetime; }
				set { _system._startLifetime = value; }
			}

			public float startSizeMultiplier
			{
				get { return _system._startSize; }
				set { _system._startSize = value; }
			}

			public float startSpeedMultiplier
			{
				get { return _system._startSpeed; }
				set { _system._startSpeed = value; }
			}
		}

		public struct EmissionModule
		{
			private readonly ParticleSystem _system;

			internal EmissionModule(ParticleSystem system)
			{
				_system = system;
			}

			public bool enabled
			{
				get { return _system._emissionEnabled; }
				set { _system._emissionEnabled = value; }
			}

			public float rateOverTimeMultiplier
			{
				get { return _system._rateOverTime; }
				set { _system._rateOverTime = value; }
			}
		}

		public struct RotationOverLifetimeModule
		{
			private readonly ParticleSystem _system;

			internal RotationOverLifetimeModule(ParticleSystem system)
			{
				_system = system;
			}

			public float xMultiplier
			{
				get { return _system._rotationMultiplier.x; }
				set { _system._rotationMultiplier.x = value; }
			}

			public float yMultiplier
			{
				get { return _system._rotationMultiplier.y; }
				set { _system._rotationMultiplier.y = value; }
			}

			public float zMultiplier
			{
				get { return _system._rotationMultiplier.z; }
				set { _system._rotationMultiplier.z = value; }
			}
		}

		public struct Particle
		{
			public Vector3 position { get; set; }
			public Vector3 velocity { get; set; }
			public float startLifetime { get; set; }
			public float startSize { get; set; }
			public float rotation { get; set; }
			public Color32 startColor { get; set; }
			public uint randomSeed { get; set; }
		}

		/// <summary>Overrides of the system's start values for particles emitted by Emit.</summary>
		public struct EmitParams
		{
			internal bool HasPosition, HasVelocity, HasLifetime, HasSize, HasColor;
			private Particle _particle;

			public Vector3 position
			{
				get { return _particle.position; }
				set { _particle.position = value; HasPosition = true; }
			}

			public Vector3 velocity
			{
				get { return _particle.velocity; }
				set { _particle.velocity = value; HasVelocity = true; }
			}

			public float startLifetime
			{
				get { return _particle.startLifetime; }
				set { _particle.startLifetime = value; HasLifetime = true; }
			}

			public float startSize
			{
				get { return _particle.startSize; }
				set { _particle.startSize = value; HasSize = true; }
			}

			public Color32 startColor
			{
				get { return _particle.startColor; }
				set { _particle.startColor = value; HasColor = true; }
			}

			public float rotation
			{
				get { return _particle.rotation; }
				set { _particle.rotation = value; }
			}

			public uint randomSeed
			{
				get { return _particle.randomSeed; }
				set { _particle.randomSeed = value; }
			}

			internal Particle Particle
			{
				get { return _particle; }
			}
		}

		public MainModule main
		{
			get { return new MainModule(this); }
		}

		public EmissionModule emission
		{
			get { return new EmissionModule(this); }
		}

		public RotationOverLifetimeModule rotationOverLifetime
		{
			get { return new RotationOverLifetimeModule(this); }
		}

		public Color startColor
		{
			get { return _startColor; }
			set { _startColor = value; }
		}

		public float startSize
		{
			get { return _startSize; }
			set { _startSize = value; }
		}

		public float startSpeed
		{
			get { return _startSpeed; }
			set { _startSpeed = value; }
		}

		public float startLifetime
		{
			get { return _startLifetime; }
			set { _startLifetime = value; }
		}

		public bool isPlaying
		{
			get { return _playing; }
		}

		private IEnumerable<ParticleSystem> Systems(bool withChildren)
		{
			return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
		}

		public void Play()
		{
			Play(true);
		}

		public void Play(bool withChildren)
		{
			foreach (var system in Systems(withChildren))
				system._playing = true;
		}

		public void Stop()
		{
			Stop(true, ParticleSystemStopBehavior.StopEmitting);
		}

		public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
		{
			foreach (var system in Systems(withChildren))
			{
				system._playing = false;
				if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear)
					system._particles.Clear();
			}
		}

		public void Clear()
		{
			// Clears only this system, while Unity's Clear() also clears child systems, since its
			// withChildren defaults to true.
			_particles.Clear();
		}

		/// <summary>Adds count particles with the system's start values, overridden by those set in emitParams.</summary>
		public void Emit(EmitParams emitParams, int count)
		{
			// Without a position in emitParams the particle stays at the zero vector, and without
			// a velocity it always gets forward times startSpeed, while Unity takes both from the
			// shape module and the emitter's transform; Unity also ages and removes particles,
			// which never happens to this list.
			var particle = emitParams.Particle;
			if (!emitParams.HasVelocity)
				particle.velocity = Vector3.forward * _startSpeed;
			if (!emitParams.HasLifetime)
				particle.startLifetime = _startLifetime;
			if (!emitParams.HasSize)
				particle.startSize = _startSize;
			if (!emitParams.HasColor)
				particle.startColor = _startColor;
			for (int i = 0; i < count; i++)
				_particles.Add(particle);
		}

		public void Emit(int count)
		{
			Emit(new EmitParams(), count);
		}
	}
}
