/*
 * Protobuf data for a player's game setup: mech presets, resurrection prices, spawn cooldown
 * settings, and current balances of hard currency, resurrection tokens and module charges. Preset
 * derives its state by scanning or summing its PresetMech counters, and
 * PlayerGameInfo.ResurrectionsCount in turn scans the presets. These derived properties read the
 * lists directly, so MechsPresets and each Mechs must be non-null before they are read.
 */
using System.Collections.Generic;
using BattleMechs.Model;
using ProtoBuf;

namespace BattleMechs.Client.Game
{
    [ProtoContract]
    public class PlayerGameInfo
    {
        public PlayerGameInfo(List<Preset> mechsPresets, ResurrectionConfig resurrectionConfig, long currentHardCurrency, long currentResurrectionTokens, long currentModuleCharges, SpawnCooldownConfig spawnCooldownConfig)
        {
            MechsPresets = mechsPresets;
            ResurrectionConfig = resurrectionConfig;
            CurrentHardCurrency = currentHardCurrency;
            CurrentResurrectionTokens = currentResurrectionTokens;
            CurrentModuleCharges = currentModuleCharges;
            SpawnCooldownConfig = spawnCooldownConfig;
        }

        public PlayerGameInfo() {}
        
        [ProtoMember(1)]
        public List<Preset> MechsPresets { get; set; }

        [ProtoMember(2)]
        public ResurrectionConfig ResurrectionConfig { get; set; }

        [ProtoMember(3)]
        public long CurrentHardCurrency { get; set; }

        [ProtoMember(4)]
        public long CurrentResurrectionTokens { get; set; }

        [ProtoMember(5)]
        public SpawnCooldownConfig SpawnCooldownConfig { get; set; }

        /// <summary>
        /// This is tag 6 even though the constructor sets it before SpawnCooldownConfig, which is
        /// tag 5. Tags, not member order, define the wire format, so existing numbers must stay.
        /// </summary>
        [ProtoMember(6)]
        public long CurrentModuleCharges { get; set; }

        /// <summary>
        /// Returns the first positive count in preset order, not a sum: presets counting 0, 3 and 2
        /// yield 3. With no positive count or no presets it yields 0.
        /// </summary>
        public int ResurrectionsCount
        {
	        get
	        {
		        for (int index = 0; index < MechsPresets.Count; index++)
		        {
			        var count = MechsPresets[index].ResurrectionsCount;
			        if(count > 0)
				        return count;
		        }

		        return 0;
	        }
        }
    }

    [ProtoContract]
    public class Preset
    {
        public Preset(string icon, IEnumerable<PresetMech> mechs)
        {
            Icon = icon;
            // Copies the sequence into a new list, so later changes to the caller's collection do
            // not reach Mechs; a null argument throws.
            Mechs = new List<PresetMech>(mechs);
        }

        public Preset(IEnumerable<PresetMech> mechs)
        {
            Mechs = new List<PresetMech>(mechs);
        }

        public Preset() { }

        [ProtoMember(1)]
        public List<PresetMech> Mechs { get; set; }

        [ProtoMember(2)]
        public string Icon { get; set; }

        /// <summary>
        /// True once any mech has a positive SpawnsCount; an empty Mechs list gives false.
        /// </summary>
        public bool IsActive
        {
            get
            {
                for (var i = 0; i < Mechs.Count; i++)
                {
	                if (Mechs[i].SpawnsCount > 0)
		                return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Sum over all mechs: counts 2, 0 and 1 give 3, and an empty list gives 0.
        /// </summary>
        public int SpawnsCount
        {
	        get 
	        { 
		        var count = 0;
		        for (var i = 0; i < Mechs.Count; i++)
		        {
					count += Mechs[i].SpawnsCount;
		        }

		        return count;
	        }
        }

        /// <summary>
        /// Sums over all mechs, unlike PlayerGameInfo.ResurrectionsCount, which stops at the first
        /// positive preset.
        /// </summary>
        public int ResurrectionsCount
        {
	        get
	        {
		        var count = 0;
		        for (var i = 0; i < Mechs.Count; i++)
		        {
			        count += Mechs[i].ResurrectionsCount;
		        }

		        return count;
	        }
        }
    }


    [ProtoContract]
    public class PresetMechEquip
    {
        public PresetMechEquip(string id, string itemId, int level, int rank, int slotNumber, int seed)
        {
            Id = id;
            ItemId = itemId;
            Level = level;
            Rank = rank;
            SlotNumber = slotNumber;
            Seed = seed;
        }

        public PresetMechEquip() { }

        [ProtoMember(1)]
        public string Id { get; set; }

        [ProtoMember(2)]
        public string ItemId { get; set; }

        [ProtoMember(3)]
        public int Level { get; set; }

        [ProtoMember(4)]
        public int SlotNumber { get; set; }

        [ProtoMember(5)]
        public int Seed { get; set; }

        /// <summary>
        /// Not required, so a message without tag 6 leaves Rank at 0.
        /// </summary>
        [ProtoMember(6, IsRequired = false)]
        public int Rank { get; set; }
    }

    [ProtoContract]
    public class ResurrectionConfig
    {
        /// <summary>
        /// Marked Obsolete but still serialized as tag 1 next to the per-key prices.
        /// </summary>
        [System.Obsolete("deprecated в рамках задачи https://tracker.example/browse/WWRM-25019")]
        [ProtoMember(1)]
        public List<ResurrectionProgressionStep> ResurrectionProgression { get; set; }

        [ProtoMember(2)]
        public Dictionary<string, ResurrectionProgressionStep> MechsResurrectionPrices { get; set; }
    }

    [ProtoContract]
    public class ResurrectionProgressionStep
    {
        [ProtoMember(1)]
        public int PriceInHard { get; set; }

        [ProtoMember(2)]
        public int PriceInToken { get; set; }
    }

    [ProtoContract]
    public class SpawnCooldownConfig
    {
	    [ProtoMember(1)]
	    public System.TimeSpan[] CooldownBySpawnNumber { get; set; }
	    
	    [ProtoMember(2)]
	    public float RemainingHealthPercentReset { get; set; }

	    public SpawnCooldownConfig(System.TimeSpan[] cooldownBySpawnNumber, float remainingHealthPercentReset) {
		    // Keeps the caller's array itself, not a copy, so later writes to that array show
		    // here.
		    this.CooldownBySpawnNumber = cooldownBySpawnNumber;
		    this.RemainingHealthPercentReset = remainingHealthPercentReset;
	    }

	    public SpawnCooldownConfig() { }
    }
}
