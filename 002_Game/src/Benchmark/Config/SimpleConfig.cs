/*
 * ScriptableObject holding a serialized string array, with three empty subclasses sharing it; only
 * subclasses can replace the array, and Refresh does nothing here.
 */
using UnityEngine;

namespace Benchmark.Config
{
    public class ShootingEquipmentConfig : SimpleConfig {}

    public class EnergyShieldEquipmentConfig : SimpleConfig {}

    public class AbilityConfig : SimpleConfig {}

    public class SimpleConfig : ScriptableObject
    {
        [SerializeField] 
        private string[] _strings;
        
        public string[] Strings
        {
            get => _strings;
            protected set => _strings = value;
        }

        public virtual void Refresh()
        {
        }
    }
}
