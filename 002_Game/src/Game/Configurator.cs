/*
 * Base for components that carry an id and a prefab path and adapt a loaded prefab instance.
 * Process names the instance, lets the subclass Patch it, and destroys the instance's components
 * whose types match the configurator's own. It then makes the configurator a child of the instance
 * and hands the instance's mech binds and actor to the configurator's components. Subclasses also
 * supply the server-balance refresh that UpdateId triggers.
 */
using Game.Common;
using Game.Damage;
using Game.Phys.Actuator;
using Game.Resource;
using Game.Serialization;
using Game.Weapon;
using UnityEngine;
using UnityEngine.Serialization;

namespace Game
{
    public abstract class Configurator : MonoBehaviour, IResource
    {
        [FormerlySerializedAs("id"), SerializeField]
        protected string _id;
        [Header("Prefabs links")]
		/// <summary>
		/// Gmae object prefab resource path
		/// </summary>
        public string gamePrefab;
        protected abstract void Patch(ref GameObject result);
        public abstract void TryUpdateFromServerBalance();

        public string id
        {
            get { return this._id; }
        }

        /// <summary>
        /// Keeps the GameObject name equal to the id, then refreshes values for the new id.
        /// </summary>
        public void UpdateId(string id)
        {
            _id = id;
            name = _id;
            TryUpdateFromServerBalance();
        }

        /// <summary>
        /// Patch takes the object by reference, so every later step works on whatever object Patch
        /// leaves in the variable.
        /// </summary>
        public void Process(GameObject loadedGamePrefabObject)
        {
            loadedGamePrefabObject.name = name;
            Patch(ref loadedGamePrefabObject);
            RemoveFutureDublicates(ref loadedGamePrefabObject);
            gameObject.transform.parent = loadedGamePrefabObject.transform;
            UpdateScripts(loadedGamePrefabObject);
        }
		
        /// <summary>
        /// The check compares exact types, so a subclass of DamageController or EnergyShieldSource
        /// passes it.
        /// </summary>
        private bool CheckTypeBeforeCopy(MonoBehaviour monobeh)
        {
            var type = monobeh.GetType();
            return typeof(DamageController) != type && typeof(EnergyShieldSource) != type;
        }

        private void RemoveFutureDublicates(ref GameObject target)
        {
            var ownedScript = gameObject.GetComponents<MonoBehaviour>();
            for (var i = 0; i < ownedScript.Length; i++)
            {
                // This returns rather than continues. The first DamageController or
                // EnergyShieldSource found ends the scan, and components after it are not
                // processed.
                if (!CheckTypeBeforeCopy(ownedScript[i]))
                {
                    return;
                }
                // GetComponents with a type also returns components derived from it, and all of
                // them on the target are removed.
                var scripts = target.GetComponents(ownedScript[i].GetType());
                for (var j = 0; j < scripts.Length; j++)
                {
                    var scr = scripts[j] as MonoBehaviour;
                    if (scr == null)
                    {
                        continue;
                    }
                    // Destroy takes effect only at the end of the frame, so disabling first stops
                    // the component's callbacks in the meantime.
                    scr.enabled = false; // to prevent any code execution in same frame;
                    Destroy(scr);
                }
            }
        }

        private void UpdateScripts(GameObject result)
        {
            var actor = Common.Iface.FindIface<Actor.IActor>(result);
            var mechBinds = MechBinds.GetMechBinds(result);
            var components = gameObject.GetComponents<MonoBehaviour>();
            for (var i = 0; i < components.Length; i++) {
	            // As in RemoveFutureDublicates, the first excluded type stops the loop for every
	            // component after it.
	            if (!CheckTypeBeforeCopy(components[i])) {
		            return;
	            }

	            if (components[i] is MechBinds.IMechBindsDependant dependant) {
		            dependant.UpdateBinds(mechBinds);
	            }

	            if (components[i] is Actor.IActorComponent component) {
		            component.actor = actor;
	            }
            }
        }

        /// <summary>
        /// An overridable hook that does nothing here.
        /// </summary>
        public virtual void UpdateFromExternal(GameObject prefab)
        {
        }
    }
}
