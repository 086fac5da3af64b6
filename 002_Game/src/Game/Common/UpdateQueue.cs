using System;
using UnityEngine;

namespace Game.Common
{
	/// <summary>
	/// Calls the queued objects once a frame without a MonoBehaviour each: IUpdatable in Update,
	/// ILateUpdatable in LateUpdate, IFixedUpdatable in FixedUpdate. The queues are intrusive lists
	/// through the objects' own next/prev links; objects added during a pass are called in the same
	/// pass, objects removed during it are not called any more.
	/// </summary>
	public static class UpdateQueue
	{
		private static readonly LinkedQueue<IUpdatable> _updateQueue = new LinkedQueue<IUpdatable>(
			x => x.next, (x, v) => x.next = v, x => x.prev, (x, v) => x.prev = v, x => x.DoUpdate());

		private static readonly LinkedQueue<ILateUpdatable> _lateUpdateQueue = new LinkedQueue<ILateUpdatable>(
			x => x.next, (x, v) => x.next = v, x => x.prev, (x, v) => x.prev = v, x => x.DoLateUpdate());

		private static readonly LinkedQueue<IFixedUpdatable> _fixedUpdateQueue = new LinkedQueue<IFixedUpdatable>(
			x => x.next, (x, v) => x.next = v, x => x.prev, (x, v) => x.prev = v, x => x.DoFixedUpdate());

		private static UpdateQueueBehaviour _driver;

		public static void AddToUpdateQueue(IUpdatable item)
		{
			_updateQueue.Add(item);
			EnsureDriver();
		}

		public static void RemoveFromUpdateQueue(IUpdatable item)
		{
			_updateQueue.Remove(item);
		}

		public static bool IsUpdating(IUpdatable item)
		{
			return _updateQueue.Contains(item);
		}

		public static void AddToLateUpdateQueue(ILateUpdatable item)
		{
			_lateUpdateQueue.Add(item);
			EnsureDriver();
		}

		public static void RemoveFromLateUpdateQueue(ILateUpdatable item)
		{
			_lateUpdateQueue.Remove(item);
		}

		public static bool IsLateUpdating(ILateUpdatable item)
		{
			return _lateUpdateQueue.Contains(item);
		}

		public static void AddToFixedUpdateQueue(IFixedUpdatable item)
		{
			_fixedUpdateQueue.Add(item);
			EnsureDriver();
		}

		public static void RemoveFromFixedUpdateQueue(IFixedUpdatable item)
		{
			_fixedUpdateQueue.Remove(item);
		}

		internal static void RunUpdate()
		{
			_updateQueue.Run();
		}

		internal static void RunLateUpdate()
		{
			_lateUpdateQueue.Run();
		}

		internal static void RunFixedUpdate()
		{
			_fixedUpdateQueue.Run();
		}

		/// <summary>
		/// The queues are driven by one hidden object that survives scene loads; it is made again
		/// if something destroyed it.
		/// </summary>
		private static void EnsureDriver()
		{
			if (_driver != null)
				return;
			var go = new GameObject("UpdateQueue");
			UnityEngine.Object.DontDestroyOnLoad(go);
			_driver = go.AddComponent<UpdateQueueBehaviour>();
		}

		/// <summary>
		/// A doubly linked list through the items' own links. Only the head is kept, plus the item
		/// the running pass calls next, so that removing it mid-pass moves the pass on.
		/// </summary>
		private sealed class LinkedQueue<T> where T : class
		{
			private readonly Func<T, T> _getNext;
			private readonly Action<T, T> _setNext;
			private readonly Func<T, T> _getPrev;
			private readonly Action<T, T> _setPrev;
			private readonly Action<T> _call;
			private T _head;
			private T _tail;
			private T _passNext;
			private bool _passRunning;

			public LinkedQueue(Func<T, T> getNext, Action<T, T> setNext, Func<T, T> getPrev, Action<T, T> setPrev, Action<T> call)
			{
				_getNext = getNext;
				_setNext = setNext;
				_getPrev = getPrev;
				_setPrev = setPrev;
				_call = call;
			}

			public bool Contains(T item)
			{
				return item != null && (item == _head || _getPrev(item) != null);
			}

			/// <summary>
			/// An item already queued stays where it is.
			/// </summary>
			public void Add(T item)
			{
				if (item == null || Contains(item))
					return;
				_setNext(item, null);
				_setPrev(item, _tail);
				if (_tail != null)
					_setNext(_tail, item);
				else
					_head = item;
				_tail = item;
				if (_passNext == null && _passRunning)
					_passNext = item;
			}

			public void Remove(T item)
			{
				if (!Contains(item))
					return;
				var next = _getNext(item);
				var prev = _getPrev(item);
				if (prev != null)
					_setNext(prev, next);
				else
					_head = next;
				if (next != null)
					_setPrev(next, prev);
				else
					_tail = prev;
				if (_passNext == item)
					_passNext = next;
				_setNext(item, null);
				_setPrev(item, null);
			}

			/// <summary>
			/// One pass over the queue; an exception of one item is logged and the pass goes on.
			/// </summary>
			public void Run()
			{
				if (_passRunning)
					return;
				_passRunning = true;
				try
				{
					_passNext = _head;
					while (_passNext != null)
					{
						var item = _passNext;
						_passNext = _getNext(item);
						try
						{
							_call(item);
						}
						catch (Exception e)
						{
							Debug.LogException(e);
						}
					}
				}
				finally
				{
					_passRunning = false;
					_passNext = null;
				}
			}
		}
	}

	/// <summary>
	/// The hidden object whose engine calls run UpdateQueue's passes.
	/// </summary>
	public sealed class UpdateQueueBehaviour : MonoBehaviour
	{
		private void FixedUpdate()
		{
			UpdateQueue.RunFixedUpdate();
		}

		private void Update()
		{
			UpdateQueue.RunUpdate();
		}

		private void LateUpdate()
		{
			UpdateQueue.RunLateUpdate();
		}
	}
}
