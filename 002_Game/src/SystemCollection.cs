/*
 * Holds an actor's systems in a growable array and reports each add and removal through
 * ChangedEvent. The current actor is passed to every member that implements IActorDependent, both
 * when the actor is set and when a system is added, and it is cleared on removal. Removal moves
 * the last element into the gap, so indices are not stable across removals.
 */
using Game.Actor;
using Game.Common;
using System;

public class SystemCollection : IActorDependent, IObservableCollection<ISystem>, ISystemCollection
{
    private int                         _count      = 0;
    private IActor                      _actor      = null;
    /// <summary>
    /// Only the first _count slots are live; the rest are spare capacity or null.
    /// </summary>
    private ISystem[]                   _systems    = Array<ISystem>.empty;
    /// <summary>
    /// One info object is reused for every event, so handlers must read it during the call rather
    /// than keep it.
    /// </summary>
    private CollectionChangeInfo<ISystem>   _changeInfo = new CollectionChangeInfo<ISystem>();

    #region IObservableCollection impl

    public event Action<CollectionChangeInfo<ISystem>, IObservableCollection<ISystem>> ChangedEvent;

    #endregion

    #region IActorDependent impl

    public IActor actor
    {
        set
        {
            _actor = value;
            for (int i = 0; i < _count; ++i)
            {
                IActorDependent ad = _systems[i] as IActorDependent;
                if (ad != null)
                {
                    ad.actor = value;
                }
            }
        }
    }

    #endregion

    #region IReadOnlyCollection impl

    public int count
    {
        get { return _count; }
    }

    public ISystem this[int index]
    {
        get { return _systems[index]; }
    }

    #endregion

    #region ISystemCollection impl

    public void Add(ISystem system)
    {
        if (_systems.Length <= _count)
        {
            // Grows by four slots at a time; for example, a full array of 4 becomes 8.
            Array.Resize(ref _systems, _count + 4);
        }

        _systems[_count++] = system;
        IActorDependent ad = system as IActorDependent;
        if (ad != null)
        {
            ad.actor = _actor;
        }

        if (ChangedEvent != null)
        {
            _changeInfo.addedItem = system;
            _changeInfo.removedItem = null;
            ChangedEvent(_changeInfo, this);
        }
    }

    public void Remove(int index)
    {
        ISystem system = _systems[index];
        IActorDependent ad = system as IActorDependent;
        if (ad != null)
        {
            ad.actor = null;
        }

        // Swap-remove: removing index 1 from [A,B,C] leaves [A,C], so order is not kept.
        _systems[index] = _systems[_count -= 1];
        _systems[_count] = null;//clean up
        if (ChangedEvent != null)
        {
            _changeInfo.addedItem = null;
            _changeInfo.removedItem = system;
            ChangedEvent(_changeInfo, this);
        }
    }

    #endregion
}
