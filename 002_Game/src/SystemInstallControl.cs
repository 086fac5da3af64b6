/*
 * Drives one toggle button that installs or removes the system whose id equals this GameObject's
 * name on the player actor. It follows the current player actor and counts matching systems in
 * that actor's collection. The button shows Pressed when any match is installed, Normal when none
 * are, and Disabled when there is no actor or collection. Pressing the button removes matches, or
 * every system when isOnlyOne is set, and installs a fresh one only if nothing matched. Collection
 * change events keep the count current.
 */
using UnityEngine;
using Game.Actor;
using Game.Common;
using Game.UI;
using Game.Resource;

public class SystemInstallControl : MonoBehaviour
{
    public MonoBehaviour        controlComponent = null;
    /// <summary>
    /// When set, a press clears every other system first, so after installing, this one is the only
    /// system left.
    /// </summary>
    public bool                 isOnlyOne = false;

    private ISystemCollection   _systemCollection;
    private int                 _installedCount;

    void Start()
    {
        PlayerActor.InstanceChangedEvent += PlayerActorChanged;
        // Called once directly so the state matches an actor that already exists.
        PlayerActorChanged(PlayerActor.instance);

        (controlComponent as IActionEventProvider).ActionEvent += OnAction;
    }

    void OnDestroy()
    {
        PlayerActor.InstanceChangedEvent -= PlayerActorChanged;
        if (PlayerActor.instance != null)
        {
            // Passing null detaches from the old collection and shows Disabled.
            PlayerActorChanged(null);
        }

        if (controlComponent != null)
        {
            (controlComponent as IActionEventProvider).ActionEvent -= OnAction;
        }
    }

    private void PlayerActorChanged(IActor actor)
    {
        if (_systemCollection != null)
        {
            _systemCollection.ChangedEvent -= SystemsChanged;
            _systemCollection = null;
            // Reset so the next actor's systems are counted from zero.
            _installedCount = 0;
        }

        if (actor != null)
        {
            _systemCollection = Iface.FindIface<ISystemCollection>(actor);
            if (_systemCollection != null)
            {
                _systemCollection.ChangedEvent += SystemsChanged;
                string selfname = gameObject.name;
                for (int i = 0, n = _systemCollection.count; i < n; ++i)
                {
                    if (_systemCollection[i].id == selfname)
                    {
                        ++_installedCount;
                    }
                }

                (controlComponent as IStatefulUIControl).state = 0 < _installedCount ? UIControlState.Pressed : UIControlState.Normal;
                return;
            }
        }
        
        (controlComponent as IStatefulUIControl).state = UIControlState.Disabled;
    }

    private void OnAction(IActionEventProvider sender)
    {
        if (_systemCollection != null)
        {
            string selfid = gameObject.name;
            bool alreadyInstalled = false;

            // i advances only past kept entries; after Remove, the last entry has moved into slot
            // i, so it is checked next while n shrinks.
            for (int i = 0, n = _systemCollection.count; i < n; )
            {
                if (_systemCollection[i].id != selfid)
                {
                    if (!isOnlyOne)
                    {
                        ++i;
                        continue;
                    }
                }
                else
                {
                    alreadyInstalled = true;
                }
                _systemCollection.Remove(i);
                --n;
            }

            if (!alreadyInstalled)
            {
                // Runs only if nothing matched, so pressing the button while Pressed removes the
                // system and leaves it off.
                ISystem system = ResourceProvider<ISystem>.instance.Make(selfid);
                if (system != null)
                {
                    _systemCollection.Add(system);
                }
            }
        }
    }

    private void SystemsChanged(CollectionChangeInfo<ISystem> changeInfo, IObservableCollection<ISystem> collection)
    {
        string selfid = gameObject.name;
        bool changed = false;
        // Only changes to systems with this id adjust the count and the button state.
        if (changeInfo.addedItem != null && changeInfo.addedItem.id == selfid)
        {
            changed = true;
            ++_installedCount;
        }

        if (changeInfo.removedItem != null && changeInfo.removedItem.id == selfid)
        {
            changed = true;
            --_installedCount;
        }

        if (changed)
        {
            (controlComponent as IStatefulUIControl).state = 0 < _installedCount ? UIControlState.Pressed : UIControlState.Normal;
        }
    }
}
