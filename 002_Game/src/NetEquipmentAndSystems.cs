/*
 * Sends an actor's systems to other Photon clients. When the actor becomes locally controlled
 * online, every system already in its collection goes out by buffered RPC, and later additions
 * follow as they happen. Each receiver rebuilds a system from its id.
 */
using UnityEngine;
using Game.Core;
using Game.ActorNetwork;
using Game.Item;
using Game.Common;

public class NetEquipmentAndSystems : NetEquipment
{
	// -------------------------------------------------
	// Private
	private ISystemCollection _systemCollection;
	
	// -------------------------------------------------
	// Class Methods
	protected override void RemoveComponent()
	{
		// The handler is detached before the reference is dropped so the collection stops calling
		// into a removed component.
		if (_systemCollection != null)
		{
			_systemCollection.ChangedEvent -= OnSystemChanged;
			_systemCollection = null;
		}
		
		base.RemoveComponent();
	}

	// -------------------------------------------------
	/* ActorComponent implementation. */
	protected override void OnNetRoleChanged(NetRole newRole, NetRole oldRole, IActorNetwork actorNetwork)
	{
		base.OnNetRoleChanged(newRole, oldRole, actorNetwork);
		// Any other role only unsubscribes, and only when a collection was cached.
		if (newRole == NetRole.LocalControlledOnline)
		{
			if (_systemCollection == null)
			{
				_systemCollection = actor.FindIface<ISystemCollection>();
				if (_systemCollection == null)
					return;
			}
			
			// Existing systems go out before subscribing, so the handler only needs to report
			// later additions.
			SerializeSystems();
			_systemCollection.ChangedEvent += OnSystemChanged;
		}
		else if (_systemCollection != null)
			_systemCollection.ChangedEvent -= OnSystemChanged;
	}

	// -------------------------------------------------
	private void OnSystemChanged(CollectionChangeInfo<ISystem> changeInfo, IObservableCollection<ISystem> collection)
	{
		// Removals are not sent.
		if (changeInfo.addedItem != null)
			SerializeSystem(changeInfo.addedItem);
	}

	private void SerializeSystems()
	{
		for (int i = 0, n = _systemCollection.count; i < n; ++i)
		{
			ISystem system = _systemCollection[i];
			if (system != null)
				SerializeSystem(system);
		}
	}

	private void SerializeSystem(ISystem system)
	{
		// A buffered call is also delivered to players who join later.
		actorNetwork.photonView.RPC("RemoteAddSystem", PhotonTargets.OthersBuffered, system.id);
	}
	
	[RPC]
	protected virtual void RemoteAddSystem(string systemId)
	{
		// The system is created and added only if the receiving actor has a collection.
		var systemCollection = actor.FindIface<ISystemCollection>();
		if (systemCollection != null)
			systemCollection.Add(Game.Resource.ResourceProvider<ISystem>.instance.Make(systemId));
	}
}
