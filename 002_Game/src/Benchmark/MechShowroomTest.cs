/*
 * Benchmarks mechs in a showroom. Each step spawns instanceCount copies of one mech type across
 * spawnPoints. With withWeapons, each step also mounts one weapon in every slot and schedules
 * shots. With weapons the steps cover every mech and weapon pair, weapon index varying fastest;
 * without weapons there is one step per mech. InitTestData advances _currMechIndex and
 * _currWeaponIndex, which the naming and key methods then read, relying on BaseTest calling
 * InitTestData first. Results go to analytics keyed by the varied item.
 */
using System.Collections.Generic;
using BattleMechs.Client.Message;
using Game.Actor;
using Game.Common;
using Game.Core;
using Game.Equipment;
using Game.Resource;
using Game.Weapon;
using UnityEngine;
using Transform = UnityEngine.Transform;
using TurretMech = Game.Weapon.Turret;

namespace Benchmark
{
    public class MechShowroomTest : BaseTest
    {
        public int instanceCount;
        public Mech[] mechs;
        public MechEquipment[] weapons;
        public Transform[] spawnPoints;
        public bool withWeapons;

        private int _currMechIndex;
        /// <summary>
        /// Starts at -1 so the first InitTestData lands on weapon 0.
        /// </summary>
        private int _currWeaponIndex = -1;


        /// <summary>
        /// For example, 3 mechs and 4 weapons give 12 steps.
        /// </summary>
        protected override int GetMaxStepsCount()
        {
            return    withWeapons
                    ? mechs.Length * weapons.Length
                    : mechs.Length;
        }

        protected override string GetUniqTestName()
        {
            return "Mech showroom";
        }

        protected override string GetUniqTestStepName()
        {
            return   withWeapons
                   ? mechs[_currMechIndex].name + "/" + weapons[_currWeaponIndex].name
                   : mechs[_currMechIndex].name;
        }

        /// <summary>
        /// Position matters: index 0 is the mech name, and index 1 is the weapon name when
        /// withWeapons; SendResultToAppmetr reads these positions.
        /// </summary>
        protected override List<string> GetUserKeys()
        {
            List<string> keys = new List<string>();
            keys.Add(mechs[_currMechIndex].name);
            if (withWeapons)
            {
                keys.Add(weapons[_currWeaponIndex].name);
            }
            return keys;
        }

        protected override void InitTestData(int step)
        {
            // With 2 mechs and 3 weapons, successive calls yield (mech, weapon) pairs (0,0),
            // (0,1), (0,2), (1,0), (1,1), (1,2).
            ++_currWeaponIndex;
            if (_currWeaponIndex >= weapons.Length)
            {
                _currWeaponIndex = 0;
                ++_currMechIndex;
            }
            // Wraps back to the first mech after the last pair.
            if (_currMechIndex >= mechs.Length)
            {
                _currMechIndex = 0;
            }
            // Without weapons, the step number picks the mech directly, overriding the wrapping
            // above.
            if (!withWeapons)
            {
                _currMechIndex = step;
            }
            
            int spawnIndex = 0;
            // Spawn points are reused cyclically; 5 instances on 2 points use points 0, 1, 0, 1,
            // 0.
            for (int i = 0; i < instanceCount; i++)
            {
                // Every instance gets the same fixed inventory data; SpawnMech reads its id and
                // slots.
                MechMessage config = new MechMessage();
                config.id = "0";
                config.displayLevel = 1;
                config.freeRepairs = 0;
                config.freeRepairsUntilDate = 0;
                config.hangarSlot = 0;
                config.healthPoints = 100;
                config.itemId = "Team0";
                config.level = 1;
                config.matchmakingLevel = 1;
                config.maxHealthPoints = 100;
                config.questInterest = false;
                config.repairTime = 0;
                config.slots = new List<SlotsKeyValuePair>();
                config.softRepairCost = 1;
                config.systems = new List<IdWithType>();

                IActor actor = SpawnMech(config, mechs[_currMechIndex].name, spawnPoints[spawnIndex]);
                spawnIndex ++;
                if (spawnIndex >= spawnPoints.Length)
                {
                    spawnIndex = 0;
                }
            }
        }

        /// <summary>
        /// Creates the actor by mech type id and requires a Mech interface on it, logging and
        /// returning null otherwise. Places it at the spawn point and points the turret along the
        /// spawn forward with high rotation speeds. Each spawn overwrites PlayerActor.instance, so
        /// the last one spawned ends up there.
        /// </summary>
        private IActor
        SpawnMech(MechMessage mech, string mechTypeId, Transform spawnPoint)
        {
            IActor actor = ResourceProvider<Game.ActorTools.IActorResource>.instance.Make(mechTypeId);
            Mech mechenricScript = Game.Common.Iface.FindIface<Mech>(actor);
            if (mechenricScript == null)
            {
                Debug.LogError(string.Format("Cant create mech id={0}", mechTypeId));
                return null;
            }

            mechenricScript.inventoryId = mech.id;
            actor.root.transform.position = spawnPoint.position;
            actor.root.transform.rotation = spawnPoint.rotation;

            TurretMech turret = Iface.FindIface<IAimingController>(actor) as TurretMech;
            turret.direction = spawnPoint.forward;
            turret.horizRotationSpeed = 10000;
            turret.vertRotationSpeed = 10000;
            turret.orientationVector = Vector3.zero;

            if (withWeapons)
            {
                EquipMechActor(actor, mech.slots);
            }
            PlayerActor.instance = actor;

            actor.Start();
            return actor;
        }

        /// <summary>
        /// Mounts the current weapon into every slot. It then gives each component of the mounted
        /// equipment 100000 scheduled shots and binds it to the spawned actor.
        /// </summary>
        public void EquipMechActor(IActor actor, List<SlotsKeyValuePair> slots)
        {
            IResourceProvider<IEquipment> equipmentResourceProvider = ResourceProvider<IEquipment>.instance;

            IEquipmentSlotCollection slotCollection = Iface.FindIface<IEquipmentSlotCollection>(actor);

            for (int i = 0; i < slotCollection.count; i++)
            {
                    string EquipmentId = weapons[_currWeaponIndex].id;
                    if (!string.IsNullOrEmpty(EquipmentId))
                    {
                        IEquipment equipment =
                            slotCollection[i].Mount(equipmentResourceProvider.Make(EquipmentId));
                        if (equipment != null)
                        {
                            Transform root = equipment.root;
                            if (root != null)
                                Object.Destroy(root.gameObject);
                        }

                        IEquipment equipment1 = slotCollection[i].equipment;
                        if (equipment1 != null)
                        {
                            ReadOnlyArray<object> components = equipment1.components;
                            for (int j = 0; j < components.count; j++)
                            {
                                ShootingWeapon shootingWeapon = components[j] as ShootingWeapon;
                                shootingWeapon.SetScheduledShotCount(100000);
                                shootingWeapon.actor = actor;
                            }
                        }
                    }
            }


        }
        
        protected override void OnUpdate()
        {
            // Only the base no-op runs.
            base.OnUpdate();
        }

        /// <summary>
        /// One tracking call per finished step, with the weapon name when withWeapons and otherwise
        /// the mech name, along with averageFps and smoothness.
        /// </summary>
        protected override void SendResultToAppmetr()
        {
            JsonWrapper tJson=ToJsonWrapper();
            foreach (var test in tJson.steps)
            {
                if (withWeapons)
                {
                    AnalyticsUtils.TrackBenchmarkWeaponsShowroomStepData(test.userKeys[1], test.averageFps, test.smoothness);
                }
                else
                {
                    AnalyticsUtils.TrackBenchmarkMechShowroomStepData(test.userKeys[0], test.averageFps, test.smoothness);
                }
            }
        }
    }
}
