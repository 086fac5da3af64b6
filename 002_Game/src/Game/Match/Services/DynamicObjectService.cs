/*
 * Lets match code spawn dynamic map objects through the DynamicObjectManager component on the
 * current match. Begin looks up the component; when the match is not a Component, the manager
 * stays null and TryCreate quietly does nothing.
 */
using BattleMechs.Client.Game;
using Game.Core;
using UnityEngine;
using Game.Gameplay.DynamicObjects;

namespace Game.Match.Services
{
    public class DynamicObjectService : Service
    {
        private DynamicObjectManager _dynamicObjectManager;

        public override void Begin()
        {
            var component = Match.instance as Component;
            if (component == null)
                return;

            _dynamicObjectManager = component.GetComponent<DynamicObjectManager>();
        }

        public override void End()
        {
            _dynamicObjectManager = null;
        }

        public void TryCreate(MapObjectType objectType, Vector3 position, Quaternion rotation)
        {
            if (_dynamicObjectManager != null)
                _dynamicObjectManager.Create(objectType, position, rotation);
        }
    }
}
