// Stands in for Zenject's MonoInstaller, run by its own Awake and Start as Zenject's scene context would run it.
using UnityEngine;

namespace Zenject
{
	/// <summary>
	/// Installs its bindings into its container on Awake, then injects the scene's active
	/// behaviours (those made while installing too) and builds the NonLazy ones; on Start it
	/// initializes the bound IInitializable services; destroyed, it disposes the IDisposable ones.
	/// </summary>
	public abstract class MonoInstaller : MonoBehaviour
	{
		private DiContainer _container;

		protected DiContainer Container
		{
			get { return _container ?? (_container = new DiContainer()); }
		}

		/// <summary>
		/// The installer that installed last and still stands: the scene's context, whose
		/// container ZenAutoInjecter injects from.
		/// </summary>
		private static MonoInstaller _sceneInstaller;

		internal static DiContainer SceneContainer
		{
			get { return _sceneInstaller != null ? _sceneInstaller.Container : null; }
		}

		public abstract void InstallBindings();

		private void Awake()
		{
			InstallBindings();
			_sceneInstaller = this;
			foreach (var behaviour in FindObjectsOfType<MonoBehaviour>())
			{
				if (!(behaviour is MonoInstaller))
				{
					Container.Inject(behaviour);
				}
			}
			Container.ResolveRoots();
		}

		private void Start()
		{
			Container.Initialize();
		}

		/// <summary>
		/// As the scene context does when its scene goes: the bound IDisposable services made so
		/// far are disposed.
		/// </summary>
		private void OnDestroy()
		{
			Container.Dispose();
		}
	}
}
