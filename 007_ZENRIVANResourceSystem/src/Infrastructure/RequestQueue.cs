/*
 * Holds pending ResourceRequests in a list and hands them out by priority, then by arrival order,
 * all under one lock. Enqueue stamps each request with an increasing counter and subscribes to its
 * Canceled and PriorityChanged events. A cancel removes the item at once, while a priority change
 * only marks the list for sorting. Dequeue sorts lazily when marked, removes the head and
 * unsubscribes from it, so a request that has left the queue no longer affects it.
 */
using System;
using System.Collections.Generic;

namespace ZENRIVAN.ResourceSystem.Infrastructure
{
	internal class RequestQueue : IDisposable
	{
		class QueueItem : IComparable<QueueItem>
		{
			private readonly ulong _order;
			private Action<RequestPriority> _onPriorityChanged;
			private Action _onRequestCanceled;

			public ResourceRequest Request { get; private set; }
			
			public QueueItem(ResourceRequest request, ulong order)
			{
				Request = request;
				_order = order;
			}

			public void SubscribeListeners(Action<RequestPriority> onPriorityChanged, Action onRequestCanceled)
			{
				_onPriorityChanged = onPriorityChanged;
				_onRequestCanceled = onRequestCanceled;
				
				Request.Canceled += onRequestCanceled;
				Request.PriorityChanged += onPriorityChanged;
			}
 
		    public void UnsubscribeListeners()
			{
				Request.Canceled -= _onRequestCanceled;
				Request.PriorityChanged -= _onPriorityChanged;
			}
 
		    /// <summary>
		    /// The priority comparison is reversed so Sort puts the larger RequestPriority value at
		    /// index 0. Ties fall back to the enqueue counter, so of two equal requests stamped 3
		    /// and 5, number 3 comes out first.
		    /// </summary>
		    public int CompareTo(QueueItem queueItem)
			{
				if (Request.Priority != queueItem.Request.Priority)
					return queueItem.Request.Priority.CompareTo(Request.Priority);
				return _order.CompareTo(queueItem._order);
			}
 		}

		#region Fields

		private readonly List<QueueItem> _queue = new List<QueueItem>();
		private readonly object _lock = new object();

		private ulong _requestsCounter;
		private bool _requireSort;

		#endregion

		public int Count
		{
			get
			{
				lock (_lock)
				{
					return _queue.Count;
				}				
			}
		}

		#region Public methods

		public void Enqueue(ResourceRequest resourceRequest)
		{

			#region Critical section

			lock (_lock)
			{
				var myResourceRequest = resourceRequest;
				var queueItem = new QueueItem(myResourceRequest, ++_requestsCounter);
				queueItem.SubscribeListeners(OnPriorityChanged, () =>
				{
					lock (_lock)
					{
						_queue.Remove(queueItem);
						queueItem.UnsubscribeListeners();
					}
				});

				_queue.Add(queueItem);
				_requireSort = true;
			}

			#endregion
		}

		public ResourceRequest Dequeue()
		{
			#region Critical section

			lock (_lock)
			{
				// Count takes the same lock again; C# monitors are re-entrant, so this nested lock
				// does not deadlock.
				if (Count == 0)
					return null;

				if (_requireSort)
				{
					_queue.Sort();
					_requireSort = false;
				}

				var queueItem = _queue[0];
				_queue.RemoveAt(0);				
				queueItem.UnsubscribeListeners();

				return queueItem.Request;
			}

			#endregion
		}


		public void Dispose()
		{
			#region Critical section

			lock (_lock)
			{
				_queue.Clear();
			}

			#endregion
		}

		#endregion

		#region Private methods

		private void OnPriorityChanged(RequestPriority priority)
		{
			#region Critical section

			lock (_lock)
			{
				_requireSort = true;
			}

			#endregion
		}	

		#endregion

	}
}
