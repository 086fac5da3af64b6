using UnityEngine;
using System.Collections.Generic;
using Game.Core;
using Game.Common;
using Game.Equipment;
using Game.Actor;
using Game.Mail;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using BattleMechs.ClientApi.Message;
using BattleMechs.ClientApi.Game;
using BattleMechs.Common.Messages.RestApi;
using System;
using Game.Resource;
using Scripts.Utils;
using BattleMechs.Client.Game;
using Gui;

#if APPMETR_ENABLED
using AppMetrica;
#endif

public class GarageAdapter
{
    #region Properts
        private FullPlayer _serverPlayerData { get { return Player.ServerPlayerData; } }
        private Collection<MechMessage> _mechs { get { return _serverPlayerData.mechs; } }
    #endregion
    #region Fields
        private Holder _holderBuyHangarSlot;
        private Holder _infoReqHolder;
        private static List<MechFullTypeMessage> _serverMechTypes = null;

        public event Action<MechFullInfo> mechBoughtEvent;
    #endregion
    #region Methods
        public GarageAdapter()
        {

        }

        public int mechsCount
        {
            get
            {
                return _mechs.Count;
            }
        }

		public int mechSlotsCount
		{
			get
			{
                if(_serverPlayerData != null)
				    return _serverPlayerData.hangarSlotsCount;
                return 0;
			}
		}

        public int garageMechsCount
        {
            get
            {
                int ret = 0;
                foreach (var mech in _mechs)
                {
                    if (mech.hangarSlot >= 0)
                    {
                        ret++;
                    }
                }
                return ret;
            }
        }

        public int freeMechsCount
        {
            get
            {
                int ret = 0;
                foreach (var mech in _mechs)
                {
                    if (mech.hangarSlot < 0)
                    {
                        ret++;
                    }
                }
                return ret;
            }
        }

        public static List<MechFullInfo> GetShopMechs()
        {
            var ret = new List<MechFullInfo>();

            if (_serverMechTypes != null)
            {
                foreach (var mech in _serverMechTypes)
                {
                    if (mech.inShop && mech.level == 1)
                    {                       
                        var mechInfo = new MechFullInfo(mech.id, mech.level, mech.skin);

                        if (mechInfo.isValid)
                        {
                            ret.Add(mechInfo);
                        }
                    }
                }
            }
            return ret;
        }

        public static List<MechFullInfo> GetUnlockedMechs(int newLevel)
        {
            var ret = new List<MechFullInfo>();

            if (_serverMechTypes != null)
            {
                foreach (var mech in _serverMechTypes)
                {
                    if (newLevel == mech.minPlayerLevel && mech.inShop && mech.level == 1)
                    {                       
                        var mechInfo = new MechFullInfo(mech.id, 1, mech.skin);

                        if (mechInfo.isValid)
                        {
                            ret.Add(mechInfo);
                        }
                    }
                }
            }
            return ret;
        }

        public static List<MechFullInfo> GetUnlockedMechUpgrades(int newLevel)
        {
            var ret = new List<MechFullInfo>();
            string currentId = string.Empty;

            if (_serverMechTypes != null)
            {
                foreach (var mech in _serverMechTypes)
                {
                    if (newLevel == mech.minPlayerLevel && mech.inShop && mech.level > 1 && mech.id != currentId)
                    {                       
                        currentId = mech.id;
                        var mechInfo = new MechFullInfo(mech.id, mech.level, mech.skin);
                        if (mechInfo.isValid)
                        {
                            ret.Add(mechInfo);
                        }
                    }
                }
            }
            return ret;
        }

        public static MechFullInfo GetStartMech(string id, string skindId)
        {
            return new MechFullInfo(id, 1, skindId);
        }



        public static MechFullInfo GetTopMech(string id, string skindId)
        {
            int oldLevel = 0;
            MechFullTypeMessage mechfullType = null;

            foreach (var mech in _serverMechTypes)
            {
                if ((mech.id == id) && (mech.level > oldLevel))
                {
                    mechfullType = mech;
                    oldLevel = mech.level;
                }
            }

            return mechfullType != null ? new MechFullInfo(mechfullType.id, mechfullType.level, skindId) : null;
        }

        public void SetPlayerData(FullPlayer playerData)
        {
        }

        public static void SetServerMechTypes(List<MechFullTypeMessage> serverMechTypes)
        {
            _serverMechTypes = serverMechTypes;
            MechFullInfo.serverMechTypes = _serverMechTypes;
        }


        public void Load(Action onSuccess, Action<PlayerRequestFailInfo> onFail)
        {
            RestApiClient.MechResource.Info(
                mlist =>
                {
                    if (_serverPlayerData != null)
                    {
                        _serverPlayerData.mechs.Clear();
                        _serverPlayerData.mechs.AddRange(mlist.mechs);
                    }
                    if (onSuccess != null)
                    {
                        onSuccess();
                    }
                }, 
                (errCode, rerr, emsg) => 
                { 
                    if (onFail != null)
                    {
                        onFail(RestClientUtils.GetFailInfo(errCode, rerr, emsg));
                    }
                });
        }

        public void Add(int garageSlotIdx, string mechClassId, string source, Action<MechMessage> onSuccess, Action<PlayerRequestFailInfo> onFail)
        {
            RestApiClient.MechResource.BuyMech(mechClassId, garageSlotIdx, source,
            (mechBuyMessage) =>
            {
                var mechMessage = mechBuyMessage.mechMessage;

                RemoveLocalMechFromSlot(garageSlotIdx);

                _mechs.Add(mechMessage);
                onSuccess.SafeInvoke(mechMessage);
                mechBoughtEvent.SafeInvoke(GetMechFullInfo(mechMessage));
            },
            (errCode, ex, emsg) =>
            {
                if (onFail != null)
                {
                    onFail(RestClientUtils.GetFailInfo(errCode, ex, emsg));
                }
            });
        }

        public void SetupMechInSlot(int garageSlotIdx, string mechId, Action onSuccess, ErrorCallback onFail)
        {
            RestApiClient.MechResource.Install(mechId, garageSlotIdx,
            () =>
            {
                SetLocalMechsInSlot(mechId, garageSlotIdx);
                if(onSuccess != null)
                    onSuccess();
            },
            (errCode, ex, emsg) =>
            {
                if (onFail != null)
                {
                    onFail(errCode, ex, emsg);
                }
            });
        }

	    public void AddGarageSlot(Action onSuccess, Action<PlayerRequestFailInfo> onFail)
        {
            _holderBuyHangarSlot = RestApiClient.PlayerResource.BuyHangarSlot(_serverPlayerData.hangarSlotsCount,
            slotsCount => {
                if (_serverPlayerData != null)
                {
                    _serverPlayerData.hangarSlotsCount = slotsCount;
                }

                UISoundsController.instance.PlaySound(UISounds.BuyResearchGold);
                onSuccess.SafeInvoke();
                _holderBuyHangarSlot.SafeRelease();
            },
            (errCode, ex, emsg) =>
            {
                _holderBuyHangarSlot = null;
                if (ex == ResponseError.DoubleItemRequest)
                {                    
                    if (_serverPlayerData != null) 
                    { 
                        _serverPlayerData.hangarSlotsCount++;
                    }

                    onSuccess.SafeInvoke();
                }
                else
                {
                    onFail.SafeInvoke(RestClientUtils.GetFailInfo(errCode, ex, emsg));
                }
            });
        }

        public void UpdateMechInfo(string mechId, Action<MechFullInfo> onSuccess, ErrorCallback onFail)
        {
            _infoReqHolder = RestApiClient.MechResource.Info(mechId,
            mech =>
            {
                _infoReqHolder.SafeRelease();
                int listIdx = _mechs.FindIndex(m => m.id == mech.id);
                if (listIdx != -1)
                {
                   _mechs.RemoveAll(m => m.id == mech.id);
                    _mechs.Insert(listIdx, mech);
                }
                else
                    _mechs.Add(mech);

                var mechInfo = GetMechFullInfo(mech);
                ItemUpdatedMessage.Send(mechInfo);
                onSuccess.SafeInvoke(mechInfo);
            }, 
            (errCode, ex, emsg) =>
            {
                _infoReqHolder.SafeRelease();
                onFail.SafeInvoke(errCode, ex, emsg);
            });
        }

        public List<MechMessage> GetMechsByClass(string mechClassId)
        {
		    return _mechs.FindAll(m => m.itemId == mechClassId);
        }

        public MechMessage GetMechById(string mechId)
        {
            return _mechs.Find(m => m.id == mechId);
        }

        public MechFullInfo GetMechFullInfo(MechMessage mech)
        {
            var ret = (mech != null)?new MechFullInfo(mech):null;
            if(ret != null && _serverPlayerData != null && _serverPlayerData.upgrades != null)
            {
                ret.SetUpgrade(_serverPlayerData.upgrades.FindLast(u => u.itemId == mech.id));
            }
            return ret;
        }

        public MechFullInfo GetMechInfoById(string mechId)
        {
            return GetMechFullInfo(GetMechById(mechId));
        }

        public MechFullInfo GetMechInfoByIdx(int idx)
        {
            return GetMechFullInfo(GetMech(idx));
        }

        public bool HasMechOfClass(string mechClassId)
        {
            return _mechs.Find(m => m.itemId == mechClassId) != null;
        }

        public List<MechFullInfo> GetGarageMechs(bool includeEmptySlots)
        {
            var ret = new List<MechFullInfo>();
            if (_mechs != null)
            {
                for(int slotIdx = 0; slotIdx < mechSlotsCount; slotIdx++)
                {
                    MechFullInfo mi = GetGarageMechInfo(slotIdx);
                    if(mi != null || includeEmptySlots)
                        ret.Add(mi);
                }
            }
            return ret;
        }

        public List<MechFullInfo> GetGarageMechs()
        {
            return GetGarageMechs(true);
        }

        public List<MechFullInfo> GetMechs()
        {
            var ret = new List<MechFullInfo>();
            foreach(var m in _mechs)
            {
                ret.Add(GetMechFullInfo(m));
            }
            return ret;
        }

        public List<MechFullInfo> GetFreeMechs()
        {
            var ret = new List<MechFullInfo>();
            foreach (var m in _mechs)
            {
                if(m.hangarSlot < 0)
                {
                    ret.Add(GetMechFullInfo(m));
                }
            }
            return ret;
        }

        public MechMessage GetMech(int index)
        {
            if (index < 0 || index >= _mechs.Count) return null;

            return _mechs[index];
        }

        public MechMessage GetGarageMech(int slotIdx)
        {
            if (slotIdx < 0 || slotIdx >= mechSlotsCount) return null;
            return _mechs.Find(m => m.hangarSlot == slotIdx);
        }

        public MechFullInfo GetGarageMechInfo(int slotIdx)
        {
            return GetMechFullInfo(GetGarageMech(slotIdx));
        }

		public IActor SpawnMech(int index)
        {
            var mech = GetMech(index);
            return SpawnMech(mech);
        }

        public IActor SpawnGarageMech(int index)
        {
            var mech = GetGarageMech(index);
            if (mech != null)
                return SpawnMech(mech);
            return null;
        }

        public static void SpawnMechAsync(string mechTypeId, string skinId, List<SlotsKeyValuePair> slots, Action<IActor> onLoad)
        {
            if (onLoad != null)
            {
                ResourceProvider<Game.ActorTools.IActorResource>.instance.MakeAsync(mechTypeId,
                    iactor =>
                    {
                        (iactor as Mech).skinId = skinId;
                        bool hasEquipment = Iface.FindIface<IEquipmentSlotCollection>(iactor) != null;
                        if (hasEquipment)
                        {
                            iactor.root.gameObject.SetActive(false);

                            EquipMechActorAsync(iactor, slots,
                                (loadedEuipmentList) =>
                                {
                                    bool isDespawned = iactor.root == null;
                                    if (isDespawned)
                                    {
                                        foreach(var e in loadedEuipmentList)
                                        {
                                            if(e.root != null)
                                                GameObject.Destroy(e.root.gameObject);
                                        }
                                    }
                                    else
                                    {
                                        iactor.root.gameObject.SetActive(true);
                                        onLoad(iactor);
                                    }
                                });
                        }
                        else
                        {
                            onLoad(iactor);
                        }
                    });
            }
        }

        public static bool SpawnMechAsync(MechMessage mech, Action<IActor> onLoad)
        {
            if (mech == null) return false;

            var mechTypeId = MechFullInfo.FullClassId(mech.itemId, mech.level);
            SpawnMechAsync(mechTypeId, MechFullInfo.FullSkinId(mech.itemId, mech.skin), mech.slots, (actor) =>{
            Mech mechRes = Iface.FindIface<Mech>(actor);
            if(mechRes == null) return;
                mechRes.inventoryId = mech.id;

                onLoad.SafeInvoke(actor);
            });  

            return true;
        }

        public static IActor SpawnMech(string mechTypeId)
        {
            var actor = ResourceProvider<Game.ActorTools.IActorResource>.instance.Make(mechTypeId); ;
            return actor;
        }

        public static IActor SpawnMech(MechFullInfo mechInfo, List<SlotsKeyValuePair> slots)
        {
            var actor = ResourceProvider<Game.ActorTools.IActorResource>.instance.Make(mechInfo.classId); ;
            Mech mechRes = Iface.FindIface<Mech>(actor);
            mechRes.skinId = mechInfo.skinId;
            EquipMechActor(actor, slots);
            return actor;
        }

        public static IActor SpawnMech(MechMessage mech)
        {
            if (mech == null) return null;

            var mechTypeId = MechFullInfo.FullClassId(mech.itemId, mech.level);
            var actor = ResourceProvider<Game.ActorTools.IActorResource>.instance.Make(mechTypeId);
            Mech mechRes = Iface.FindIface<Mech>(actor);
            if(mechRes == null) return null;
            mechRes.inventoryId = mech.id;
            mechRes.skinId = MechFullInfo.FullSkinId(mech.itemId, mech.skin);
            EquipMechActor(actor, mech);
            return actor;
        }

        public static IActor SpawnMech(PresetMech mech)
        {
            if (mech == null) return null;

            var mechTypeId = MechFullInfo.FullClassId(mech.ItemId, mech.Level);
            var actor = ResourceProvider<Game.ActorTools.IActorResource>.instance.Make(mechTypeId);
            Mech mechRes = Iface.FindIface<Mech>(actor);
            if(mechRes == null) return null;
            mechRes.inventoryId = mech.Id;
            mechRes.skinId = MechFullInfo.FullSkinId(mech.ItemId, mech.SkinId);
            EquipMechActor(actor, mech.Equip);
            return actor;
        }

        public void EquipMechActor(IActor actor, string mechId)
        {
            EquipMechActor(actor, GetMechById(mechId));
        }

        public static string GetItemType(IdWithType itemInfo)
        {
            if (itemInfo == null)
            {
                return string.Empty;
            }

            if (itemInfo.level <= 1)
            {
                return itemInfo.typeId;
            }

            return string.Format("{0}_{1}", itemInfo.typeId, itemInfo.level - 1);

        }

        public static void EquipMechActor(IActor actor, MechMessage mech)
        {
            EquipMechActor(actor, mech.slots);
        }

        public static void EquipMechActor(IActor actor, List<SlotsKeyValuePair> slots)
        {
            var slotCollection = Iface.FindIface<IEquipmentSlotCollection>(actor);
            if (slotCollection == null || slots == null) { return; }
           
            for (int i = 0; i < slots.Count; ++i)
            {
                int slotIdx = slots[i].key;
                if (slotIdx < 0 || slotIdx >= slotCollection.count)
                {
                    continue;
                }

                string id = GetItemType(slots[i].value);

                if (string.IsNullOrEmpty(id))
                {
                    continue;
                }

                var equipment = ResourceProvider<IEquipment>.instance.Make(id);

                var oldEquipment = slotCollection[slotIdx].Mount(equipment);
                if (oldEquipment != null && oldEquipment.root != null)
                {
                    GameObject.Destroy(oldEquipment.root.gameObject);
                }
            }
        }


        public static void EquipMechActor(IActor actor, List<PresetMechEquip> slots)
        {
            var slotCollection = Game.Common.Iface.FindIface<IEquipmentSlotCollection>(actor);
            if (slotCollection == null || slots == null)
            {
                return;
            }

            for (int i = 0; i < slots.Count; ++i)
            {
                int slotIdx = slots[i].SlotNumber;
                if (slotIdx < 0 || slotIdx >= slotCollection.count)
                {
                    continue;
                }

                string id = EquipmentFullInfo.FullClassId(slots[i].ItemId, slots[i].Level);

                if (string.IsNullOrEmpty(id))
                {
                    continue;
                }

                var equipment = ResourceProvider<IEquipment>.instance.Make(id);

                var oldEquipment = slotCollection[slotIdx].Mount(equipment);
                if (oldEquipment != null && oldEquipment.root != null)
                {
                    GameObject.Destroy(oldEquipment.root.gameObject);
                }
            }
        }

        public static void EquipMechActorAsync(IActor actor, List<SlotsKeyValuePair> slots, Action<List<IEquipment>> onEquipped)
        {
            var slotCollection = Game.Common.Iface.FindIface<IEquipmentSlotCollection>(actor);

            EquipMechActorAsync(slotCollection, slots, onEquipped);
        }


        public static void EquipMechActorAsync(IEquipmentSlotCollection slotCollection, List<SlotsKeyValuePair> slots, Action<List<IEquipment>> onEquipped)
        {
            if(slotCollection != null)
            {
                var equipmentProvider = ResourceProvider<IEquipment>.instance;
                var loadedEquipment = new List<IEquipment>();

                Action<IEquipment> NoActionSoWhatAction = (eq) => 
                {
                    foreach(var e in loadedEquipment)
                    {
                        if(e.root != null)
                            e.root.gameObject.SetActive(true);
                    }
                    onEquipped.SafeInvoke(loadedEquipment);
                };

                for (int i = 0; i < slots.Count; ++i)
                {
                    int slotIdx = slots[i].key;
                    if (slotIdx < 0 || slotIdx >= slotCollection.count)
                    {
                        continue;
                    }

                    string id = GetItemType(slots[i].value);

                    if (string.IsNullOrEmpty(id))
                    {
                        continue;
                    }
                    var prevAction = NoActionSoWhatAction;
                    NoActionSoWhatAction = (eq) => 
                    {
                        equipmentProvider.MakeAsync(id, (equipment) => 
                        {
                            var oldEquipment = slotCollection[slotIdx].Mount(equipment);
                            if (oldEquipment != null)
                            {
                                var equipmentRoot = oldEquipment.root;
                                if (equipmentRoot != null)
                                {
                                    GameObject.Destroy(equipmentRoot.gameObject);
                                }
                            }

                            if (equipment != null)
                            {
                                equipment.root.gameObject.SetActive(false);
                                loadedEquipment.Add(equipment);
                            }
                            prevAction(equipment);
                        });
                    };
                }
                NoActionSoWhatAction(null);
            }
        }

        public static void EquipMechActor(IActor actor, List<IEquipment> slots)
        {
            var slotCollection = Iface.FindIface<IEquipmentSlotCollection>(actor);

            if(slotCollection != null)
            {
                for (int i = 0; i < slotCollection.count; ++i)
                {
                    var oldEquipment = slotCollection[i].Mount(slots[i]);
                    if (oldEquipment != null)
                    {
                        var equipmentRoot = oldEquipment.root;
                        if (equipmentRoot != null)
                        {
                            GameObject.Destroy(equipmentRoot.gameObject);
                        }
                    }                    
                }
            }
        }

        public void UpdateMechListData(List<MechFullInfo> mechList)
        {
            if (mechList == null) 
                return;
            foreach (var mech in mechList)
            {      
                if (mech == null || mech.isNew) continue;

                mech.SetServerData(GetMechById(mech.id));
            }
        }

        private void SetLocalMechsInSlot(string mechId, int newSlot)
        {
            var oldMech = _mechs.Find(m => m.hangarSlot == newSlot && m.id != mechId);
            if (oldMech != null)
            {
                oldMech.hangarSlot = -1;
            }

            var mech = _mechs.Find(m => m.id == mechId);
            mech.hangarSlot = newSlot;
        }

        private void RemoveLocalMechFromSlot(int slotIdx)//set SlotMech = -1
        {
            if (slotIdx < 0)
            {
                return;
            }
            var oldMech = _mechs.Find(m => m.hangarSlot == slotIdx);
            if (oldMech != null)
            {
                oldMech.hangarSlot = -1;
            }
        }
    #endregion   
}
