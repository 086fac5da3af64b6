/*
 * Keeps the damage layer masks of team members' weapons in line with a friendly-fire switch. Start
 * walks every team from index 0, subscribes to member add and remove events, and processes the
 * members already present; OnDestroy undoes the subscriptions. Each member's equipment-slot
 * collection is watched for changes. Every newly equipped item goes through UpdateFriendlyFire,
 * which sets or clears the owning team's layer bits on each of its weapon components.
 */
using UnityEngine;

using Game.Common;
using Game.Damage;
using Game.Equipment;
using Game.Team;

namespace Game.Weapon {
    public class FriendlyFireController : MonoBehaviour {
        /// <summary>
        /// When true, weapons get their own team's mask bits added so they can hit teammates; when
        /// false, those bits are removed.
        /// </summary>
        [SerializeField]
        bool _isFriendlyFireAllowed;

        /// <summary>
        /// Masks indexed by team index; a team whose index is past the end of this array falls back
        /// to the single bit of its own layer.
        /// </summary>
        [SerializeField]
        LayerMask[] _damageMasks;

        /// <summary>
        /// Setting this does not touch weapons already processed; the new value applies only from
        /// the next member add or equipment change.
        /// </summary>
        public bool isFriendlyFireAllowed {
            get { return _isFriendlyFireAllowed; }
            set { _isFriendlyFireAllowed = value; }
        }

        void Start() {
            Team.Team team0 = TeamManager.GetTeamWithIndex(0);
            // Teams are chained through next; the walk stops on null or when it wraps back to team
            // 0, so a circular chain is visited once.
            for (Team.Team team = team0; team != null; team = team.next) {
                team.memberAddedEvent += OnTeamMemberAdded;
                team.memberRemovedEvent += OnTeamMemberRemoved;

                // Members already in a team when Start runs raise no added event, so they are
                // processed by hand here.
                System.Collections.ObjectModel.ReadOnlyCollection<Team.ITeamMember> members = team.Members;
                for (int i = 0; i < members.Count; ++i) {
                    OnTeamMemberAdded(members[i], team);
                }
                if (team.next == team0) {
                    break;
                }
            }
        }

        void OnDestroy() {
            Team.Team team0 = TeamManager.GetTeamWithIndex(0);
            for (Team.Team team = team0; team != null; team = team.next) {
                team.memberAddedEvent -= OnTeamMemberAdded;
                team.memberRemovedEvent -= OnTeamMemberRemoved;

                System.Collections.ObjectModel.ReadOnlyCollection<Team.ITeamMember> members = team.Members;
                for (int i = 0; i < members.Count; ++i) {
                    // The index -1, team and null damage info only fill the handler's signature;
                    // it reads just the member.
                    OnTeamMemberRemoved(members[i], -1, team, null);
                }
                if (team.next == team0) {
                    break;
                }
            }
        }

        void OnTeamMemberAdded(Team.ITeamMember member, Team.Team team) {
            // Members without an equipment-slot collection are skipped entirely.
            IEquipmentSlotCollection esc = Iface.FindIface<IEquipmentSlotCollection>(member);
            if (esc != null) {
                esc.EquipmentChangedEvent += OnEquipmentChanged;
                for (int i = 0, count = esc.count; i < count; ++i) {
                    IEquipmentSlot slot = esc[i];
                    if (slot != null) {
                        IEquipment equipment = slot.equipment;
                        if (equipment != null) {
                            UpdateFriendlyFire(equipment);
                        }
                    }
                }
            }
        }

        void OnTeamMemberRemoved(Team.ITeamMember member, int index, Team.Team team, DamageInfo damageInfo) {
            IEquipmentSlotCollection esc = Iface.FindIface<IEquipmentSlotCollection>(member);
            if (esc != null) {
                esc.EquipmentChangedEvent -= OnEquipmentChanged;
            }
        }

        /// <summary>
        /// Only the newly added item is processed; a removed item keeps whatever mask it last had.
        /// </summary>
        void OnEquipmentChanged(CollectionChangeInfo<IEquipment> changeInfo, IEquipmentSlot slot) {
            IEquipment equipment = changeInfo.addedItem;
            if (equipment != null) {
                UpdateFriendlyFire(equipment);
            }
        }

        void UpdateFriendlyFire(IEquipment equipment) {
            ITeamMember actor = equipment.actor as ITeamMember;
            if (actor != null) {
                Team.Team team = actor.Team;
                if (team != null) {
                    int teamIndex = team.index;
                    // Example: team index 3 with two masks configured uses 1 << team.layer, so
                    // layer 9 gives 512.
                    int teamDamageMask = (teamIndex < _damageMasks.Length) ? _damageMasks[teamIndex].value : 1 << team.layer;
                    ReadOnlyArray<object> components = equipment.components;
                    for (int i = 0; i < components.count; ++i) {
                        IWeapon weapon = components[i] as IWeapon;
                        if (weapon != null) {
                            // OR sets the team bits and AND with the complement clears them; both
                            // are idempotent, so repeated calls for the same item do no harm.
                            if (_isFriendlyFireAllowed) {
                                weapon.damageLayerMask = (LayerMask)((int)weapon.damageLayerMask | teamDamageMask);
                            } else {
                                weapon.damageLayerMask = (LayerMask)((int)weapon.damageLayerMask & ~teamDamageMask);
                            }
                        }
                    }
                }
            }
        }
    }
}
