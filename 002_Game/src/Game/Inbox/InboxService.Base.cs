using System.Collections.Generic;
using Game.Core;

namespace Game.Inbox
{
	/// <summary>
	/// An inbox: its records, whether it runs and whether a fetch is under way. Fetch tasks bring
	/// the changes; subclasses hear each step through the On* hooks after this base has kept it.
	/// </summary>
	public abstract class InboxService : Service
	{
		private readonly bool _launchOnBegin;
		private readonly List<IInboxRecord> _records = new List<IInboxRecord>();
		private IFetchTask _fetchTask;

		/// <param name="launchOnBegin">Whether the inbox runs as soon as its context begins it.</param>
		protected InboxService(bool launchOnBegin)
		{
			_launchOnBegin = launchOnBegin;
		}

		public IList<IInboxRecord> Records
		{
			get { return _records.AsReadOnly(); }
		}

		public bool IsLaunched { get; private set; }

		public bool IsFetching
		{
			get { return _fetchTask != null; }
		}

		public override void Begin()
		{
			if (_launchOnBegin)
			{
				Launch();
			}
		}

		public override void End()
		{
			if (IsLaunched)
			{
				Finish();
			}
		}

		public void Launch()
		{
			OnLaunched();
		}

		/// <summary>
		/// Stops the inbox; a fetch under way is canceled first.
		/// </summary>
		public void Finish()
		{
			CancelFetch();
			OnFinished();
		}

		/// <summary>
		/// Drops every record.
		/// </summary>
		public void Reset()
		{
			CancelFetch();
			OnReset();
		}

		/// <summary>
		/// Launches the task, unless a fetch is under way or the inbox isn't running.
		/// </summary>
		public bool Fetch(IFetchTask task)
		{
			if (!IsLaunched || IsFetching)
			{
				return false;
			}

			_fetchTask = task;
			OnFetchingLaunched();
			return true;
		}

		/// <summary>
		/// Takes the finished task's changes into the collection.
		/// </summary>
		public void CompleteFetch()
		{
			if (!IsFetching)
			{
				return;
			}

			Diff diff = _fetchTask.Diff;
			if (diff != null && diff.Count > 0)
			{
				OnCollectionUpdated(diff);
			}

			OnFetchingFinished();
		}

		public void CancelFetch()
		{
			if (!IsFetching)
			{
				return;
			}

			OnFetchingCanceled();
		}

		protected virtual void OnReset()
		{
			_records.Clear();
		}

		protected virtual void OnLaunched()
		{
			IsLaunched = true;
		}

		protected virtual void OnFinished()
		{
			IsLaunched = false;
		}

		protected virtual void OnFetchingLaunched()
		{
			_fetchTask.Launch();
		}

		protected virtual void OnFetchingCanceled()
		{
			_fetchTask.Cancel();
			_fetchTask = null;
		}

		protected virtual void OnFetchingFinished()
		{
			_fetchTask = null;
		}

		/// <summary>
		/// Adds the added records and drops the removed ones; changed records stay where they are.
		/// </summary>
		protected virtual void OnCollectionUpdated(Dictionary<IInboxRecord, RecordStatus> diff)
		{
			foreach (KeyValuePair<IInboxRecord, RecordStatus> change in diff)
			{
				if (change.Value == RecordStatus.Removed)
				{
					_records.Remove(change.Key);
				}
				else if (change.Value == RecordStatus.Added && !_records.Contains(change.Key))
				{
					_records.Add(change.Key);
				}
			}
		}
	}
}
