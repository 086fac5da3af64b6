using System;
using Game.Mail;
using Game.Snapshot;
using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// Takes one snapshot: puts the snapshot view (a prefab) under a parent, hands it the settings,
	/// lets the view's agent (the child object of that name) render it, then removes the view and
	/// reports the picture or the failure. A cancelled request reports nothing.
	/// </summary>
	public class SnapshotRequest
	{
		private readonly string _prefabPath;
		private readonly SnapshotSettings _settings;
		private readonly GameObject _parent;
		private readonly string _agentName;
		private Action<SnapshotRequest> _onSuccess;
		private Action<SnapshotRequest> _onFailure;
		private GameObject _view;

		public SnapshotRequest(string prefabPath, Action<SnapshotRequest> onSuccess, Action<SnapshotRequest> onFailure, SnapshotSettings settings, GameObject parent, string agentName)
		{
			_prefabPath = prefabPath;
			_onSuccess = onSuccess;
			_onFailure = onFailure;
			_settings = settings;
			_parent = parent;
			_agentName = agentName;
		}

		/// <summary>
		/// The picture, once the request has succeeded.
		/// </summary>
		public Texture2D Snapshot { get; private set; }

		public void Launch()
		{
			var prefab = Resources.Load<GameObject>(_prefabPath);
			if (prefab == null)
			{
				Finish(false);
				return;
			}
			_view = UnityEngine.Object.Instantiate(prefab, _parent != null ? _parent.transform : null, false);
			var agent = FindAgent();
			if (agent == null)
			{
				Finish(false);
				return;
			}
			MailMessenger.AddMessageToInbox(new SnapshotSettingsChanged(_settings));
			agent.MakeSnapshot(_settings, OnSnapshotMade, () => Finish(false));
		}

		/// <summary>
		/// Drops the callbacks and removes the view.
		/// </summary>
		public void Cancel()
		{
			_onSuccess = null;
			_onFailure = null;
			DestroyView();
		}

		private ISnapshotAgent FindAgent()
		{
			foreach (var child in _view.GetComponentsInChildren<Transform>(true))
			{
				if (child.name == _agentName)
				{
					return child.GetComponent<ISnapshotAgent>();
				}
			}
			return null;
		}

		private void OnSnapshotMade(Texture2D snapshot)
		{
			Snapshot = snapshot;
			Finish(true);
		}

		private void Finish(bool success)
		{
			DestroyView();
			var callback = success ? _onSuccess : _onFailure;
			_onSuccess = null;
			_onFailure = null;
			if (callback != null)
			{
				callback(this);
			}
		}

		private void DestroyView()
		{
			if (_view != null)
			{
				UnityEngine.Object.Destroy(_view);
				_view = null;
			}
		}
	}
}
