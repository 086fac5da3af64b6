using System.Collections;
using System.Collections.Generic;
using BattleMechs.Client;
using ExitGames.Client.Photon;
using UnityEngine;

namespace Game.Network
{
	/// <summary>
	/// Owns a Photon peer of its own: services it every updateInterval milliseconds while begun, and
	/// runs peer tasks on it one at a time in the order added, handing the peer's callbacks to the
	/// running task. A task past its time limit is failed with Timeout.
	/// </summary>
	public class PeerManager : IPhotonPeerListener
	{
		/// <summary>
		/// Milliseconds between two services of the peer.
		/// </summary>
		protected int updateInterval = 50;

		private readonly Queue<IPeerTask> _tasks = new Queue<IPeerTask>();
		private IPeerTask _current;
		private Coroutine _service;

		public PhotonPeer Peer { get; private set; }

		protected void Init(PhotonPeer peer)
		{
			Peer = peer;
		}

		public void Begin()
		{
			if (_service == null)
				_service = RestApiClient.MonoBehaviour.StartCoroutine(Service());
		}

		/// <summary>
		/// Stops servicing the peer and drops the tasks; the running one is failed with ForceFail.
		/// </summary>
		public void End()
		{
			if (_service != null)
			{
				RestApiClient.MonoBehaviour.StopCoroutine(_service);
				_service = null;
			}
			_tasks.Clear();
			IPeerTask current = _current;
			_current = null;
			if (current != null)
				current.ForceFinish(ForceFinishReason.FORCE_FAIL);
		}

		public virtual void Dispose()
		{
			End();
		}

		/// <summary>
		/// Starts the task now if none is running, otherwise after those added before it.
		/// </summary>
		public void AddOperation(IPeerTask task)
		{
			_tasks.Enqueue(task);
			if (_current == null)
				StartNext();
		}

		private void StartNext()
		{
			if (_tasks.Count == 0)
				return;
			IPeerTask task = _tasks.Dequeue();
			_current = task;
			task.SuccessCallback += () => Finished(task);
			task.FailCallback += reason => Finished(task);
			task.StartOperation();
		}

		private void Finished(IPeerTask task)
		{
			if (_current != task)
				return;
			_current = null;
			StartNext();
		}

		private IEnumerator Service()
		{
			while (true)
			{
				Peer.Service();
				IPeerTask current = _current;
				if (current != null && current.ElapsedTime() >= current.TimeoutTime())
					current.ForceFinish(ForceFinishReason.TIMEOUT);
				yield return new WaitForSecondsRealtime(updateInterval / 1000f);
			}
		}

		public virtual void DebugReturn(DebugLevel level, string message)
		{
			Debug.Log(message);
		}

		public virtual void OnOperationResponse(OperationResponse operationResponse)
		{
			if (_current != null)
				_current.OnOperationResponse(operationResponse);
		}

		public virtual void OnStatusChanged(StatusCode statusCode)
		{
			if (_current != null)
				_current.OnStatusChanged(statusCode);
		}

		public virtual void OnEvent(EventData eventData)
		{
			if (_current != null)
				_current.OnEvent(eventData);
		}
	}
}
