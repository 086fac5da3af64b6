/*
 * Keeps the client's view of mech modules in step with the server: the prototype catalogue, the
 * shop subset, and the player's owned modules with their mech and slot fittings. Prototypes arrive
 * once the player is loaded, through SetProtos, which also builds the shop list of base entries.
 * Buy, Equip, UnEquip and Get call the module resource, and their success handlers patch
 * Player.serverPlayerData.Modules in place. Quest rewards, offer purchases and applied rewards
 * only trigger GetAll, which replaces the whole owned list with the server's copy.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Gacha.Reward;
using Game.Mail;
using Game.Offers;
using MVCS.Controller;
using MVCS.Services.Player;
using RestClient;
using RSG;
using Scripts.Utils;
using Zenject;
using Extensions = Scripts.Utils.Extensions;

namespace Game.Core
{
    public class ModulesService : IModulesService, IInitializable, IDisposable, IMailSubscriber<QuestFinishedMailMessage>, IMailSubscriber<OfferPurchaseFinished>
    {
        [Inject]
        private IModuleResource _moduleResource;
        [Inject]
        private IWalletService _wallet;
        [Inject]
        private ItemSlotChangedSuccessSignal _itemChangedSuccessSignal;

        /// <summary>
        /// Stays null until SetProtos receives a non-empty catalogue; the lookup methods treat null
        /// and empty as "nothing known".
        /// </summary>
        private List<ModuleProtoMessage> _protos;
        /// <summary>
        /// Holds only prototypes that are in the shop at level 1 and rank 1; FillShop rebuilds it
        /// from _protos.
        /// </summary>
        private readonly List<ModuleProtoMessage> _shopModules = new List<ModuleProtoMessage>();

        public ModulesService()
        {
        }

        /// <summary>
        /// If the player is already loaded, the prototypes are taken at once; otherwise
        /// OnPlayerLoaded runs on the load event and unsubscribes itself.
        /// </summary>
        public void Initialize()
        {
            if (Player.isLoaded)
            {
                OnPlayerLoaded();
            }
            else
            {
                Player.playerLoadedEvent += OnPlayerLoaded;
            }

            MailMessenger.Subscribe<QuestFinishedMailMessage>(this);
            MailMessenger.Subscribe<OfferPurchaseFinished>(this);
        }

        public void Dispose()
        {
            // Removing a handler that is no longer attached is a no-op for C# events, so this is
            // fine after OnPlayerLoaded has already unsubscribed.
            Player.playerLoadedEvent -= OnPlayerLoaded;

            MailMessenger.Unsubscribe<QuestFinishedMailMessage>(this);
            MailMessenger.Unsubscribe<OfferPurchaseFinished>(this);
        }

        public void SetProtos(Collection<ModuleProtoMessage> protos)
        {
            // Only the first non-empty catalogue is accepted; later calls are ignored, so the shop
            // list is built once.
            if (!_protos.IsNullOrEmpty())
            {
                return;
            }

            _protos = protos;
            FillShop();
        }

        public List<ModuleProtoMessage> GetProtos()
        {
            return _protos;
        }

        /// <summary>
        /// The default level and rank of 1 pick the base entry, the same kind of entry the shop
        /// list keeps. Returns null when nothing matches or no catalogue is set.
        /// </summary>
        public ModuleProtoMessage GetProto(string typeId, int level = 1, int rank = 1)
        {
            if (!_protos.IsNullOrEmpty())
            {
                foreach (ModuleProtoMessage t in _protos)
                {
                    if (string.Equals(t.id, typeId) && t.level == level && t.rank == rank)
                    {
                        return t;
                    }
                }
            }

            return null;
        }
        
        private List<ModuleProtoMessage> GetProtosBySlotType(string moduleSlotType)
        {
            // With no slot type the shop list itself is returned, not a copy; GetShopModules only
            // reads it and builds a new list.
            if (string.IsNullOrEmpty(moduleSlotType))
            {
                return _shopModules;
            }

            List<ModuleProtoMessage> result = new List<ModuleProtoMessage>();
            foreach (ModuleProtoMessage t in _shopModules)
            {
                // Slot types are matched ignoring case here, so "Active" matches "ACTIVE".
                if (string.Equals(t.SlotType, moduleSlotType,
                                  StringComparison.OrdinalIgnoreCase))
                {
                    result.Add(t);
                }
            }

            return result;
        }

        public PlayerModuleMessage GetModuleById(string id)
        {
            foreach (PlayerModuleMessage playerModuleMessage in Player.serverPlayerData.Modules)
            {
                if (string.Equals(playerModuleMessage.id, id))
                {
                    return playerModuleMessage;
                }
            }

            return null;
        }

        /// <summary>
        /// False whenever the custom params or the availability config has not been received.
        /// </summary>
        public bool IsEnabled => Player.serverCustomParamsData != null &&
                                 Player.serverCustomParamsData.ModulesAvailabilityConfig != null &&
                                 Player.serverCustomParamsData.ModulesAvailabilityConfig.FeatureEnabled;

        public void Get(string moduleId, Action<ModuleFullInfo> onSuccess, ErrorCallback onFail)
        {
            // On success the fetched module is upserted by id into the local list before it is
            // wrapped, so listeners of ItemUpdatedMessage see the updated list.
            _moduleResource.Get(moduleId).Then(message =>
            {
                AddModule(message);
                ModuleFullInfo module = new ModuleFullInfo(message);

                // FindLast takes the entry added last for this item id when the upgrades list
                // holds several.
                UpgradeResponse upgradeResponse = Player.serverPlayerData.upgrades.FindLast(u => u.itemId == module.Id);
                if (upgradeResponse != null)
                {
                    module.SetUpgrade(upgradeResponse);
                }

                ItemUpdatedMessage.Send(module);

                onSuccess.SafeInvoke(module);
            }).Catch(error =>
            {
                // Any error that is not a ResourceException is reported as status 0 with
                // ResponseError.UNKNOWN and no message.
                ResourceException exception = error as ResourceException ?? new ResourceException(0, ResponseError.UNKNOWN, null);
                onFail.SafeInvoke(exception.Status, exception.Code, exception.ErrorMessage);
            });
        }

        public ModuleFullInfo GetModuleInfoById(string id)
        {
            PlayerModuleMessage module = GetModuleById(id);
            ModuleFullInfo result = new ModuleFullInfo(module);
            return result;
        }

        /// <summary>
        /// Starts from the shop list, optionally narrowed by slot type. It is then narrowed by mech
        /// type when one is given, and each remaining prototype is wrapped as a ModuleFullInfo.
        /// </summary>
        public List<IUpgradableItem> GetShopModules(string mechTypeId, string moduleSlotType)
        {
            List<ModuleProtoMessage> modules = GetProtosBySlotType(moduleSlotType);
            if (!string.IsNullOrEmpty(mechTypeId))
            {
                List<ModuleProtoMessage> res = new List<ModuleProtoMessage>();
                foreach (ModuleProtoMessage m in modules)
                {
                    if (m.IsAvailableForMech(mechTypeId))
                    {
                        res.Add(m);
                    }
                }

                modules = res;
            }

            List<IUpgradableItem> moduleFullInfos = new List<IUpgradableItem>();
            foreach (ModuleProtoMessage module in modules)
            {
                moduleFullInfos.Add(new ModuleFullInfo(module));
            }
            return moduleFullInfos;
        }

        /// <summary>
        /// Lists the modules that may sit in one slot of one mech. Unfitted modules (empty mechId)
        /// are candidates for any mech and slot; fitted ones only count if they are already in this
        /// very mech and slot. For example, a module in slot 2 of another mech is skipped, while a
        /// free module passes on to the type checks.
        /// </summary>
        public List<IUpgradableItem> GetPlayerModules(MechFullInfo mech, int slotNumber)
        {
            List<IUpgradableItem> result = new List<IUpgradableItem>();
            foreach (PlayerModuleMessage module in Player.serverPlayerData.Modules)
            {
                if (!string.IsNullOrEmpty(module.mechId))
                {
                    if (!string.Equals(module.mechId, mech.Id) || module.slotNumber != slotNumber)
                    {
                        continue;
                    }
                }

                ModuleProtoMessage moduleBaseInfo = GetProto(module.itemId, module.level, module.rank);
                if (!moduleBaseInfo.IsAvailableForMech(mech.TypeId))
                {
                    continue;
                }

                string slotTypeById = mech.GetModuleSlotTypeByIndex(slotNumber);
                // This slot-type check uses an ordinal, case-sensitive comparison, unlike
                // GetProtosBySlotType.
                if (!string.Equals(moduleBaseInfo.SlotType, slotTypeById))
                {
                    continue;
                }

                result.Add(new ModuleFullInfo(module));
            }

            return result;
        }

        /// <summary>
        /// Picks the highest-level prototype for the id and rank. Because maxLevel starts at 0,
        /// only levels above 0 can win; with levels 1, 3 and 2, level 3 is returned. Returns null
        /// when none match.
        /// </summary>
        public ModuleFullInfo GetTopModule(string id, int rank)
        {
            int maxLevel = 0;
            ModuleProtoMessage topModule = null;
            foreach (ModuleProtoMessage module in _protos)
            {
                if (module.id == id && module.rank == rank && module.level > maxLevel)
                {
                    topModule = module;
                    maxLevel = module.level;
                }
            }

            return topModule == null ? null : new ModuleFullInfo(topModule);
        }

        /// <summary>
        /// Only the base (level 1, rank 1) prototype is looked up, and its price is what the wallet
        /// charges.
        /// </summary>
        public IPromise Buy(MechFullInfo mech, string moduleTypeId, int slotNumber)
        {
            ModuleProtoMessage module = GetProto(moduleTypeId);

            string mechId = mech != null ? mech.Id : string.Empty;

            // Buying without a mech and with a negative slot (e.g. null mech, slot -1) skips the
            // mech compatibility check.
            bool emptySlot = string.IsNullOrEmpty(mechId) && slotNumber < 0;
            if (!emptySlot && !module.IsAvailableForMech(mech.TypeId))
            {
                // A module that does not fit the mech resolves at once without charging the wallet
                // or adding anything.
                return Promise.Resolved();
            }

            Promise onSuccess = new Promise();
            // The server add request is only sent after the wallet purchase succeeds; a wallet
            // failure rejects the returned promise.
            _wallet.TryBuy(module.GetPrice(), "buy/module").Done(() =>
            {
                AddAndEquipMessage message;
                message = new AddAndEquipMessage()
                {
                    mechId = mechId,
                    id = moduleTypeId,
                    slotNumber = slotNumber
                };

                Add(message)
                    .Catch(onSuccess.Reject)
                    .Done(m =>
                    {
                        // The returned promise is resolved only while still pending, and the
                        // slot-changed signal fires only then, so a promise already rejected
                        // through Catch is not resolved as well.
                        if (onSuccess.CurState == PromiseState.Pending)
                        {
                            onSuccess.Resolve();
                            _itemChangedSuccessSignal.Dispatch();
                        }
                    });
            }, onSuccess.Reject);

            return onSuccess;
        }

        public IPromise Equip(string moduleId, string mechId, int slotNumber)
        {
            Promise onSuccess = new Promise();
            // The server answers with the updated mech; the local module fitting is changed first,
            // then the garage copy of the mech.
            _moduleResource.Equip(new EquipEquipmentMessage(moduleId, mechId, slotNumber))
                           .Then(mech =>
                           {
                               EquipSuccess(moduleId, mech, slotNumber);

                               if (onSuccess.CurState == PromiseState.Pending)
                               {
                                   onSuccess.Resolve();
                               }
                           })
                           .Catch(onSuccess.Reject);

            return onSuccess;
        }

        private void EquipSuccess(string moduleId, MechMessage mech, int slotNumber)
        {
            RefreshModuleSlotInfo(moduleId, mech.id, slotNumber);
            Player.garage.UpdateMechInfo(mech);
        }

        public IPromise UnEquip(string moduleId)
        {
            Promise onSuccess = new Promise();
            // On success the module is marked unfitted locally (empty mechId, slot -1) and the
            // returned mech replaces the garage copy.
            _moduleResource.UnEquip(new BeanWithId(moduleId))
                           .Then(mechMessage =>
                           {
                               UnEquipSuccess(moduleId, mechMessage);

                               if (onSuccess.CurState == PromiseState.Pending)
                               {
                                   onSuccess.Resolve();
                               }
                           })
                           .Catch(onSuccess.Reject);
            return onSuccess;
        }

        /// <summary>
        /// Only shop modules whose minPlayerLevel equals newLevel exactly are returned. A level-up
        /// to 5 lists modules unlocked at 5, not those unlocked at 3. Invalid ModuleFullInfo
        /// entries are dropped.
        /// </summary>
        public List<ModuleFullInfo> GetUnlockedModules(int newLevel)
        {
            List<ModuleFullInfo> unlockedModules = new List<ModuleFullInfo>();
            if (_protos != null)
            {
                foreach (ModuleProtoMessage module in _shopModules)
                {
                    if (module.minPlayerLevel != newLevel)
                    {
                        continue;
                    }

                    ModuleFullInfo fullInfo = new ModuleFullInfo(module);
                    if (fullInfo.IsValid)
                    {
                        unlockedModules.Add(fullInfo);
                    }
                }
            }

            return unlockedModules;
        }

        /// <summary>
        /// At most one GetAll is issued per call, however many module rewards there are.
        /// </summary>
        public void Apply(PlayerRewardMessage playerRewardMessage)
        {
            bool any = false;
            foreach (RewardItemMessage rewardItem in playerRewardMessage.items)
            {
                if (rewardItem.itemType == UpgradeType.MODULE)
                {
                    any = true;
                    break;
                }
            }

            if (any)
            {
                GetAll();
            }
        }

        /// <summary>
        /// Reward types are compared by the exact text "MODULE", case-sensitive.
        /// </summary>
        public void Apply(Collection<ContentItemInfo> rewards)
        {
            bool any = false;
            foreach (ContentItemInfo message in rewards)
            {
                if (string.Equals(message.Type, "MODULE"))
                {
                    any = true;
                    break;
                }
            }

            if (any)
            {
                GetAll();
            }
        }

        /// <summary>
        /// Counts owned copies by prototype item id, not by instance id; returns 0 when the list is
        /// null or empty.
        /// </summary>
        public int GetModuleCount(string typeId)
        {
            if (Player.serverPlayerData.Modules.IsNullOrEmpty())
            {
                return 0;
            }

            var modules = Player.serverPlayerData.Modules.FindAll(x => x.itemId == typeId);
            return modules.Count;
        }

        /// <summary>
        /// A finished quest with any module reward triggers one full reload of the owned modules.
        /// </summary>
        public void MailReceived(QuestFinishedMailMessage message)
        {
            bool containsMod = false;
            foreach (ContentItemInfo item in message.Quest.Rewards)
            {
                if (item.Type.Equals("MODULE"))
                {
                    containsMod = true;
                    break;
                }
            }

            if (containsMod)
            {
                GetAll();
            }
        }

        public void MailReceived(OfferPurchaseFinished message)
        {
            // Purchases that are not an IOfferPurchase are ignored.
            IOfferPurchase purchase = message.Purchase as IOfferPurchase;
            if (purchase == null)
            {
                return;
            }
            bool containsMod = false;
            foreach (IOfferItem item in purchase.Offer.Items)
            {
                if (item.ItemType == OfferItemType.Module)
                {
                    containsMod = true;
                    break;
                }
            }

            if (containsMod)
            {
                GetAll();
            }
        }

        private void UnEquipSuccess(string moduleId, MechMessage mech)
        {
            RefreshModuleSlotInfo(moduleId, string.Empty, -1);
            Player.garage.UpdateMechInfo(mech);
        }

        /// <summary>
        /// The module returned by the server decides the path: active modules go through AddActive,
        /// the others through AddPassive.
        /// </summary>
        private IPromise<PlayerModuleMessage> Add(AddAndEquipMessage message)
        {
            return _moduleResource.Add(message).Then(result =>
            {
                ModuleFullInfo module = new ModuleFullInfo(result);
                if (module.IsModuleActive)
                {
                    AddActive(result, message.mechId);
                }
                else
                {
                    AddPassive(message, result);
                }
            }).Catch(OnFail);
        }

        /// <summary>
        /// On success the whole owned-module list is replaced with the server's list, so local slot
        /// edits made earlier are overwritten.
        /// </summary>
        public IPromise GetAll()
        {
            Promise onSuccess = new Promise();
            _moduleResource.GetAll().Then(result =>
            {
                OnGetAllSuccess(result);

                if (onSuccess.CurState == PromiseState.Pending)
                {
                    onSuccess.Resolve();
                }
            }).Catch(onSuccess.Reject);
            return onSuccess;
        }

        private void FillShop()
        {
            if (_protos.IsNullOrEmpty())
            {
                return;
            }

            // The shop list is cleared before refilling so repeated calls do not add duplicates.
            _shopModules.Clear();
            foreach (ModuleProtoMessage shopModule in _protos)
            {
                if (shopModule.inShop && shopModule.level == 1 && shopModule.rank == 1)
                {
                    _shopModules.Add(shopModule);
                }
            }
        }

        private void OnGetAllSuccess(ModulesInfoMessage message)
        {
            Player.serverPlayerData.Modules = message.Modules;
        }

        private void OnFail(Exception exception)
        {
            // The exception is logged and then rethrown, so the failure still reaches later
            // handlers in the chain.
            UnityEngine.Debug.LogError("[ModulesService] smth failed :(");
            throw exception;
        }

        #region voodoo_Magic_part_Past_ from Skin Service

        /// <summary>
        /// If the prototype service does not exist yet, the handler stays subscribed and tries
        /// again on the next load event.
        /// </summary>
        private void OnPlayerLoaded()
        {
            if (PlayerContext.ModulePrototypeService == null)
            {
                return;
            }

            Player.playerLoadedEvent -= OnPlayerLoaded;
            SetProtos(PlayerContext.ModulePrototypeService.ModuleProtos);
        }

        /// <summary>
        /// Upserts by instance id: a module with the same id is replaced in place, otherwise it is
        /// appended.
        /// </summary>
        private void AddModule(PlayerModuleMessage newModule)
        {
            bool replaced = false;
            for (int i = 0; i < Player.serverPlayerData.Modules.Count; i++)
            {
                if (string.Equals(Player.serverPlayerData.Modules[i].id, newModule.id))
                {
                    Player.serverPlayerData.Modules[i] = newModule;
                    replaced = true;
                    break;
                }
            }

            if (!replaced)
            {
                Player.serverPlayerData.Modules.Add(newModule);
            }
        }

        private void AddActive(PlayerModuleMessage newModule, string mechId)
        {
            for (int i = 0; i < Player.serverPlayerData.Modules.Count; i++)
            {
                PlayerModuleMessage module = Player.serverPlayerData.Modules[i];
                // Matches on the new module's own mech and slot, not on the mechId argument. An
                // entry fitted there is overwritten; otherwise the module is stored by id below.
                if (!string.IsNullOrEmpty(newModule.mechId) && string.Equals(module.mechId, newModule.mechId) && module.slotNumber == newModule.slotNumber)
                {
                    Player.serverPlayerData.Modules[i] = newModule;
                    break;
                }
            }

            // If the slot match above already stored newModule, this upsert finds it by id and
            // rewrites the same entry, so no duplicate is added. The mech view refreshed
            // afterwards is the one named by the mechId argument.
            AddModule(newModule);
            MenuContext.Mechs.UpdateMech(mechId);
        }

        private void AddPassive(AddAndEquipMessage message, PlayerModuleMessage newModule)
        {
            // Requests light player info with no callbacks before the local list is patched.
            Player.LoadLightInfo(null, null);

            if (!string.IsNullOrEmpty(message.mechId))
            {
                // The module previously in the target slot is marked unfitted locally before the
                // new module is upserted.
                ClearMechSlotInfo(message.mechId, message.slotNumber);
                MenuContext.Mechs.UpdateMech(message.mechId);
            }

            AddModule(newModule);
        }

        /// <summary>
        /// Moves an owned module to a mech and slot; if the module id is not in the local list,
        /// nothing changes. The slot's current occupant is cleared first, and if that occupant is
        /// this same module, it is then reassigned.
        /// </summary>
        private void RefreshModuleSlotInfo(string moduleId, string mechId, int slotNumber)
        {
            PlayerModuleMessage playerModuleMessage = null;
            foreach (PlayerModuleMessage message in Player.serverPlayerData.Modules)
            {
                if (string.Equals(moduleId, message.id))
                {
                    playerModuleMessage = message;
                    break;
                }
            }

            if (playerModuleMessage == null)
            {
                return;
            }

            ClearMechSlotInfo(mechId, slotNumber);
            playerModuleMessage.slotNumber = slotNumber;
            playerModuleMessage.mechId = mechId;
        }

        /// <summary>
        /// Clears only the first module found in the given mech and slot, setting it to empty
        /// mechId and slot -1.
        /// </summary>
        private void ClearMechSlotInfo(string mechId, int slotNumber)
        {
            foreach (PlayerModuleMessage playerModuleMessage in Player.serverPlayerData.Modules)
            {
                if (string.Equals(mechId, playerModuleMessage.mechId) && slotNumber == playerModuleMessage.slotNumber)
                {
                    playerModuleMessage.mechId = string.Empty;
                    playerModuleMessage.slotNumber = -1;
                    break;
                }
            }
        }

        #endregion
    }
}
