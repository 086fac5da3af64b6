/*
 * Lets an equipment module contribute a set of stat multipliers to its actor's MechStatsComponent,
 * which folds all contributions into one total. Assigning actor first removes the entry under the
 * old actor, then adds _mechStatsModificator under the new one, keyed by the module's slot;
 * OnDestroy removes the entry too. MechStatsComponent keeps entries in a dictionary by key, and
 * after each update or removal it recalculates and raises Change. MechStatsComponentUtils gives
 * buffs, slots and modules separate key ranges, so their entries do not collide.
 */
using Game.Common;
using Game.Equipment;
using Scripts.Utils;
using UnityEngine;
using BattleMechs.Client.Message.Battle.Stats;

namespace Game.Actor.Components
{
    public abstract class MechStatComponentAbstract : MonoBehaviour, IActorDependent, IEquipmentComponent
    {
        /// <summary>
        /// Subclasses set this before attaching; MechStats.NotModified applies until then.
        /// </summary>
        protected MechStats _mechStatsModificator = MechStats.NotModified;
 
        public IActor actor
        {
            get { return _actor; }
            set
            {
                // Order matters: detaching uses the old _actor and attaching the new one;
                // assigning null only detaches.
                DeattachFromActor();
                _actor = value;
                AttachToActor();
            }
        }

        protected IActor _actor;

        public IEquipment Equipment
        {
            get; set;
        }

        protected void OnDestroy()
        {
            DeattachFromActor();
        }

        protected void AttachToActor()
        {
            if( _actor == null )
                return;

            // Equipment must be set by now because its slotIndex forms the key; an actor without
            // MechStatsComponent is skipped silently.
            MechStatsComponent iface = Iface.FindIface<MechStatsComponent>( actor );
            if( iface == null )
                return;

            // UpdateModificator overwrites any entry under the same key, so attaching twice does
            // not count the module twice.
            iface.UpdateModificator( MechStatsComponentUtils.GetKeyForModule( Equipment.slotIndex ), _mechStatsModificator );
        }

        protected void DeattachFromActor()
        {
            if( _actor == null )
                return;

            MechStatsComponent iface = Iface.FindIface<MechStatsComponent>( actor );
            if( iface == null )
                return;

            iface.RemoveModificator( MechStatsComponentUtils.GetKeyForModule( Equipment.slotIndex ) );
        }
    }

    /// <summary>
    /// Собирает модификаторы характеристик меха из разных источников
    /// (информация об игроке, слоты, установленные модули) и считает итоговые значения
    /// </summary>
    public class MechStatsComponent
    {
        #region event

        /// <summary>
        /// События об oбновлении данных
        /// </summary>
        public event System.Action<MechStats> Change;

        #endregion

        #region Fields

        readonly System.Collections.Generic.Dictionary<int, MechStats> _statsCollection = new System.Collections.Generic.Dictionary<int, MechStats>();

        /// <summary>
        /// Starts at all ones, the neutral multipliers, before any modificator arrives.
        /// </summary>
        MechStats _stats = new MechStats( 1.0f, 1.0f, 1.0f, 1.0f, 1.0f );

        #endregion

        #region Properties

        public MechStats Stats 
        { 
            get { return _stats; }
            private set
            {
                _stats = value;
                // Every assignment raises Change, even when the values are equal.
                this.Change.SafeInvoke( _stats );
            }
        }

        #endregion

        #region Became

        public void UpdateModificator( int key, MechStats newStats )
        {
            _statsCollection[ key ] = newStats;
            Recalculate();
        }

        public void RemoveModificator( int key )
        {
            _statsCollection.Remove( key );
            Recalculate();
        }

        #endregion

        /// <summary>
        /// Считает итоговые значения характеристик меха
        /// </summary>
        void Recalculate()
        {
            var hpMult = 1.0f;
            var hpShieldsMult = 1.0f;
            var damageMult = 1.0f;
            var speedMult = 1.0f;
            var abilityCooldownMult = 1.0f;
            
            foreach( var f in _statsCollection.Values )
            {
                if( f == null ) continue;

		        // Bonuses add rather than multiply: each entry contributes its deviation from 1,
		        // so HpMech values 1.2 and 1.3 give 1 + 0.2 + 0.3 = 1.5. Null entries are skipped,
		        // and an empty dictionary gives all ones.
		        hpMult += f.HpMech - 1;
		        hpShieldsMult += f.HpShields - 1;
		        damageMult += f.Damage - 1;
		        speedMult += f.Speed - 1;
		        abilityCooldownMult += f.AbilityCooldown - 1;
            }

            Stats = new MechStats( hpMult, hpShieldsMult, damageMult, speedMult, abilityCooldownMult );
        }
    }

    public static class MechStatsComponentUtils
    {
        enum StatSource : short
        {
            PlayerInfo = 0,
            Slots      = 1,
            Modules    = 2
        }
        
        public static int GetKeyForBuff() 
        { 
            return 0;
        }

        public static int GetKeyForSlots( int slotInd )
        {
            // Buff uses key 0, slots use 65536 + slotInd (slot 2 gives 65538) and modules use
            // 131072 + slotInd; the ranges stay apart while slotInd is below 65536.
            return (1 << 16) + slotInd;
        }

        public static int GetKeyForModule( int slotInd )
        {
            return (1 << 17) + slotInd;
        }
    }
}
