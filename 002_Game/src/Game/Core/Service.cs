using System;
using Solvovel.App.Utils.DisposableManagement;

namespace Game.Core
{
	/// <summary>
	/// A part of the game that a context builds, begins and ends (see Container). A service has
	/// nothing to start or stop unless it overrides Begin and End.
	/// </summary>
	public abstract class Service : IDisposable
	{
		public virtual void Begin()
		{
		}

		public virtual void End()
		{
		}

		/// <summary>
		/// Called after End, when the context drops the service: disposes what was tied to it with
		/// DisposeWith.
		/// </summary>
		public void Dispose()
		{
			this.DisposeBy();
		}
	}
}
