using System;

namespace Game.Core
{
	/// <summary>
	/// Handle of an asynchronous request. Its owner releases it when it loses interest; a released
	/// holder delivers nothing more.
	/// </summary>
	public abstract class Holder
	{
		public bool IsReleased { get; private set; }

		/// <summary>
		/// Releases the holder and clears the reference; a null reference is left as it is.
		/// </summary>
		public static void SafeRelease<T>(ref T holder) where T : Holder
		{
			if (holder != null)
			{
				holder.Release();
				holder = null;
			}
		}

		/// <summary>
		/// True while the holder exists and is not released.
		/// </summary>
		public static bool SafeCheck(Holder holder)
		{
			return holder != null && !holder.IsReleased;
		}

		/// <summary>
		/// Marks the holder released and lets the subclass drop its request; a second call does nothing.
		/// </summary>
		internal void Release()
		{
			if (IsReleased)
				return;
			IsReleased = true;
			OnRelease();
		}

		/// <summary>
		/// Runs once, when the holder is released; a holder bound to a request drops it here.
		/// A plain holder has nothing to drop.
		/// </summary>
		protected virtual void OnRelease()
		{
		}
	}

	/// <summary>
	/// The instance-style calls on holders; all of them accept a null holder.
	/// </summary>
	public static class HolderExtensions
	{
		public static void SafeRelease(this Holder holder)
		{
			if (holder != null)
				holder.Release();
		}

		public static bool SafeCheck(this Holder holder)
		{
			return Holder.SafeCheck(holder);
		}

		/// <summary>
		/// Runs the delivery once: the holder is released first, so later answers are dropped.
		/// </summary>
		public static void SafeDeliver(this Holder holder, Action delivery)
		{
			if (!Holder.SafeCheck(holder))
				return;
			holder.Release();
			if (delivery != null)
				delivery();
		}
	}
}
