/*
 * Three adapters expose different mech records (a garage MechFullInfo, a network MechMessage and a
 * PresetMech) through the shared ISimpleMechData interface, so callers read id, name, level, rank,
 * skin, slot and gear the same way whatever the source. Each wraps one record given to its
 * constructor and treats a null record as empty. Most getters then fall back to null, zero or
 * EmptyEquipment. The message and preset wrappers carry no name or display level of their own, so
 * they look these up lazily and cache the result. The lookup uses the server balance service when
 * it is enabled and the player's garage otherwise. GetInstance hands the wrapped record to
 * MechFactory to spawn an actor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleMechs.Client.Game;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.balance;
using Client.Common.Helpers;
using Game.Actor;
using Game.Core;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using Logger = Logs.Logs;

namespace Game.Core
{
    /// <summary>
    /// Adapts a garage MechFullInfo; every value is read straight from the record on each access,
    /// with no caching.
    /// </summary>
    public class MechFullInfoWrapper : ISimpleMechData
    {
        /// <summary>
        /// May be null, which is exactly the case IsEmpty reports.
        /// </summary>
        readonly MechFullInfo _info;

        public MechFullInfoWrapper(MechFullInfo info)
        {
            _info = info;
        }

        public bool IsEmpty
        {
            get { return _info == null; }
        }

        /// <summary>
        /// Id maps to the record's TypeId, not its Id; InventoryId below takes Id.
        /// </summary>
        public string Id
        {
            get { return _info != null ? _info.TypeId : null; }
        }

        public string InventoryId
        {
            get { return _info != null ? _info.Id : null; }
        }

        /// <summary>
        /// Unlike the id getters, falls back to an empty string rather than null.
        /// </summary>
        public string Name
        {
            get { return _info != null  ? _info.Name : string.Empty; }
        }

        public string SkinId
        {
            get { return _info != null ? _info.SkinId : null; }
        }

        public int Level
        {
            get { return _info != null ? _info.Level : 0; }
        }
            
        public int DisplayLevel
        {
            get { return _info != null ? _info.DisplayLevel : 0; }
        }

        public int Rank
        {
            get { return _info != null ? _info.Rank : 0; }
        }

        /// <summary>
        /// Goes through the May extension instead of an explicit null check like its neighbours.
        /// </summary>
        public int SlotNumber
        {
            get { return _info.May((info) => info.GarageSlotIndex); }
        }

        public IEnumerable<SlotsKeyValuePair> Equipment
        {
            get
            {
                if (_info != null)
                {
                    // A new mech reports its default loadout; otherwise the equipment actually
                    // mounted on it.
                    return _info.IsNew ? _info.DefaultEquipmentAsSlotsKeyValuePair : _info.MountedEquipmentAsSlotsKeyValuePair;
                }
                return EquipmentFactory.EmptyEquipment;
            }
        }

        /// <summary>
        /// Always empty here; in this file only the preset wrapper supplies modules.
        /// </summary>
        public IEnumerable<SlotsKeyValuePair> Modules
        {
            get { return EquipmentFactory.EmptyEquipment; }
        }

        public IActor GetInstance()
        {
            // Passes the same Equipment sequence chosen above, so a new mech spawns with its
            // default loadout.
            return MechFactory.SpawnMech(_info, Equipment);
        }
    }

    /// <summary>
    /// Adapts a network MechMessage; name and display level are not read from the message but
    /// resolved lazily on first access.
    /// </summary>
    public class MechMessageWrapper : ISimpleMechData
    {
        readonly MechMessage _info;
        /// <summary>
        /// Cache for Name; null or empty means not yet resolved.
        /// </summary>
        private string _name;
        /// <summary>
        /// -1 marks the display level as not yet resolved.
        /// </summary>
        private int _displayLevel = -1;

        public MechMessageWrapper(MechMessage info)
        {
            _info = info;
        }

        public bool IsEmpty
        {
            get { return _info == null; }
        }

        public string Id
        {
            get { return _info != null ? _info.itemId : null; }
        }
        
        public string InventoryId
        {
            get
            {
                return _info.May(info => info.id);
            }
        }
        
        public int SlotNumber
        {
            get
            {
                return _info.May(info => info.hangarSlot);
            }
        }

        public string Name
        {
            get
            {
                // Only a non-empty result is cached, so an empty name from the balance service
                // causes a fresh lookup on every read.
                if (string.IsNullOrEmpty(_name))
                {
                    // With the balance service on, the name comes from balance data keyed by type
                    // id, level and rank.
                    if (ApplicationContext.ServerBalanceService.IsServiceEnabled)
                    {
                        MechBalance mechBalance = ApplicationContext.ServerBalanceService.GetMechData(Id, Level, Rank);
                        _name = mechBalance != null ? mechBalance.Name : string.Empty;
                    }
                    else
                    {
                        // Otherwise a full garage record is built from the message; if that yields
                        // null, _name stays unset and null is returned.
                        MechFullInfo info = Player.garage.CreateMechFullInfo(_info);
                        if (info != null)
                        {
                            _name = info.Name;
                        }
                    }
                }

                return _name;
            }
        }
        public int DisplayLevel
        {
            get
            {
                // Resolved once, but this lookup is separate from the one in Name, so reading both
                // queries the source twice.
                if (_displayLevel == -1)
                {
                    if (ApplicationContext.ServerBalanceService.IsServiceEnabled)
                    {
                        MechBalance mechBalance = ApplicationContext.ServerBalanceService.GetMechData(Id, Level, Rank);
                        // Without balance data the raw Level is shown, e.g. a level-5 mech with no
                        // entry displays 5.
                        _displayLevel = mechBalance != null ? mechBalance.DisplayLevel : Level;
                    }
                    else
                    {
                        MechFullInfo info = Player.garage.CreateMechFullInfo(_info);
                        _displayLevel = info != null ? info.DisplayLevel : Level;
                    }
                }

                return _displayLevel;
            }
        }
        
        public string SkinId
        {
            get { return _info != null ? _info.skin : null; }
        }

        public int Level
        {
            get { return _info != null ? _info.level : 0; }
        }

        public int Rank
        {
            get { return _info != null ? _info.rank : 0; }
        }

        public IEnumerable<SlotsKeyValuePair> Equipment
        {
            get {
                // Slots come from the message itself via GetSlots.
                return _info != null ? _info.GetSlots() : EquipmentFactory.EmptyEquipment;
            }
        }

        public IEnumerable<SlotsKeyValuePair> Modules
        {
            get { return EquipmentFactory.EmptyEquipment; }
        }


        public IActor GetInstance()
        {
            // Spawns from the message alone, unlike the garage wrapper, which passes its equipment
            // explicitly.
            return MechFactory.SpawnMech(_info);
        }
    }

    /// <summary>
    /// Adapts a PresetMech; the only wrapper here that converts its own equipment and module lists
    /// into slot pairs.
    /// </summary>
    public class PresetMechWrapper : ISimpleMechData
    {
        readonly PresetMech _info;
        private string _name;
        private int _displayLevel = -1;

        public PresetMechWrapper(PresetMech info)
        {
            _info = info;
        }

        public bool IsEmpty
        {
            get { return _info == null; }
        }

        public string Id
        {
            get { return _info != null ? _info.ItemId : null; }
        }
        
        public string InventoryId
        {
            get { return _info != null ? _info.Id : null; }
        }

        public  int SlotNumber
        {
            get { return _info.May(info => info.SlotNumber); }
        }

        public string Name
        {
            get
            {
                // Same caching rule as the message wrapper: an empty result is not remembered and
                // is looked up again next time.
                if (string.IsNullOrEmpty(_name))
                {
                    if (ApplicationContext.ServerBalanceService.IsServiceEnabled)
                    {
                        MechBalance serverData = ApplicationContext.ServerBalanceService.GetMechData(Id, Level, Rank);
                        _name = serverData != null ? serverData.Name : string.Empty;
                    }
                    else
                    {
                        // Without the balance service, the name comes from the garage entry found
                        // by the preset's type id; an unknown id gives an empty string.
                        MechFullInfo info = Player.garage.GetMechInfoById(Id);
                        _name = info != null? info.Name : string.Empty;
                    }
                }
                
                return _name;
            }
        }

        public int DisplayLevel
        {
            get
            {
                // -1 is the unresolved marker; a missing garage or balance entry falls back to the
                // preset's own Level.
                if (_displayLevel == -1)
                {
                    if (ApplicationContext.ServerBalanceService.IsServiceEnabled)
                    {
                        MechBalance serverData = ApplicationContext.ServerBalanceService.GetMechData(Id, Level, Rank);
                        _displayLevel = serverData != null ? serverData.DisplayLevel : Level;
                    }
                    else
                    {
                        MechFullInfo info = Player.garage.GetMechInfoById(Id);
                        _displayLevel = info != null ? info.DisplayLevel : Level;
                    }
                }
                
                return _displayLevel;
            }
        }
        
        public string SkinId
        {
            get { return _info != null ? _info.SkinId : null; }
        }

        public int Level
        {
            get { return _info != null ? _info.Level : 0; }
        }
            
        public int Rank
        {
            get { return _info != null ? _info.Rank : 0; }
        }

        public IEnumerable<SlotsKeyValuePair> Equipment
        {
            get
            {
                // A preset without an equipment list yields the shared empty sequence rather than
                // null.
                if (_info == null || _info.Equip == null)
                {
                    return EquipmentFactory.EmptyEquipment;
                }
                List<SlotsKeyValuePair> equipment = new List<SlotsKeyValuePair>(_info.Equip.Count);
                // Sorts the preset's own list in place, so reading this property changes the order
                // of Equip; each read also allocates a new result list.
                _info.Equip.Sort((a, b) => a.SlotNumber.CompareTo(b.SlotNumber));
                for (int i = 0; i < _info.Equip.Count; i++)
                {
                    PresetMechEquip equipInfo = _info.Equip[i];
                    // Example: entries in slots 3, 1, 2 come out as keys 1, 2, 3, each carrying
                    // the item's type id, level and rank.
                    SlotsKeyValuePair gearInfo = new SlotsKeyValuePair
                    {
                        key = equipInfo.SlotNumber,
                        value = new IdWithType
                        {
                            typeId = equipInfo.ItemId,
                            level = equipInfo.Level,
                            rank = equipInfo.Rank
                        }
                    };
                    equipment.Add(gearInfo);
                }

                return equipment;
            }
        }

        public IEnumerable<SlotsKeyValuePair> Modules
        {
            get
            {
                if (_info == null || _info.Modules == null)
                {
                    return EquipmentFactory.EmptyEquipment;
                }
                List<SlotsKeyValuePair> modules = new List<SlotsKeyValuePair>(_info.Modules.Count);
                // Same in-place sort and conversion as Equipment, applied to the module list.
                _info.Modules.Sort((a, b) => a.SlotNumber.CompareTo(b.SlotNumber));
                for (int i = 0; i < _info.Modules.Count; i++)
                {
                    PresetMechEquip moduleInfo = _info.Modules[i];
                    SlotsKeyValuePair slotsKeyValuePair = new SlotsKeyValuePair
                    {
                        key = moduleInfo.SlotNumber,
                        value = new IdWithType
                        {
                            typeId = moduleInfo.ItemId,
                            level = moduleInfo.Level,
                            rank = moduleInfo.Rank
                        }
                    };
                    modules.Add(slotsKeyValuePair);
                }

                return modules;
            }
        }
        
        public IActor GetInstance()
        {
            // The factory receives the raw preset rather than the sorted slot lists built above.
            return MechFactory.SpawnMech(_info);
        }
    }
}
