using System;
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Message.Buff;
using Game.Mail;
using Game.Offers;
using GameUI;
using Zenject;

namespace MVCS
{
    /// <summary>
    /// Keeps the shop's buffs and the player's buff state as the server last sent them; every
    /// answer raises OnStatusUpdated, every failure OnStatusFailed. An offer bought with a buff in
    /// it brings the player's buffs again, and so does the shop's screen when it opens.
    /// </summary>
    public class BuffShopService : IBuffShopService, IInitializable, IDisposable, IMailSubscriber<OfferPurchaseFinished>, IMailSubscriber<ScreenChangedMessage>
    {
        public event Action OnStatusUpdated;
        public event Action OnStatusFailed;

        private readonly IBuffShopResource _resource;
        private readonly List<BuffInfo> _buffs = new List<BuffInfo>();
        private PlayerBuffInfoMessage _playerBuffs;

        public BuffShopService(IBuffShopResource resource)
        {
            _resource = resource;
        }

        /// <summary>
        /// True once the shop's buffs have come.
        /// </summary>
        public bool IsAvailable
        {
            get { return _playerBuffs != null; }
        }

        /// <summary>
        /// The shop's buffs that are running at the current server time.
        /// </summary>
        public List<BuffInfo> ActiveBuffs
        {
            get { return FindAll(buff => FindActive(buff.Id) != null); }
        }

        /// <summary>
        /// The buffs the player holds unused; null before the first answer.
        /// </summary>
        public List<StoredBuff> Stored
        {
            get { return _playerBuffs != null ? _playerBuffs.StoredBuffs : null; }
        }

        public void Initialize()
        {
            _resource.All().Then(message =>
            {
                _buffs.Clear();
                if (message.BuffInfos != null)
                {
                    _buffs.AddRange(message.BuffInfos);
                }
                Apply(message.PlayerBuffs);
            }).Catch(Failed);
            MailMessenger.Subscribe<OfferPurchaseFinished>(this);
            MailMessenger.Subscribe<ScreenChangedMessage>(this);
        }

        public void Dispose()
        {
            MailMessenger.Unsubscribe<OfferPurchaseFinished>(this);
            MailMessenger.Unsubscribe<ScreenChangedMessage>(this);
        }

        public void MailReceived(ScreenChangedMessage message)
        {
            if (message.NewScreen.ScreenType == ScreensManager.Screens.BuffShop)
            {
                _resource.Status().Then(Apply).Catch(Failed);
            }
        }

        public void MailReceived(OfferPurchaseFinished message)
        {
            IOfferPurchase purchase = message.Purchase as IOfferPurchase;
            if (purchase == null)
            {
                return;
            }
            foreach (IOfferItem item in purchase.Offer.Items)
            {
                if (item.ItemType == OfferItemType.Buffs)
                {
                    _resource.Status().Then(Apply).Catch(Failed);
                    return;
                }
            }
        }

        public BuffInfo Find(Predicate<BuffInfo> match)
        {
            return _buffs.Find(match);
        }

        /// <summary>
        /// The player's state of a buff running at the current server time; null otherwise.
        /// </summary>
        public ActiveBuff FindActive(string buffId)
        {
            if (_playerBuffs == null || _playerBuffs.ActiveBuffs == null)
            {
                return null;
            }
            var now = ServerTimeUtils.currentServerTime;
            return _playerBuffs.ActiveBuffs.Find(x => x.id == buffId && x.ActiveTill > now);
        }

        public List<BuffInfo> FindAll(Predicate<BuffInfo> match)
        {
            return _buffs.FindAll(match);
        }

        public void MarkAsRead(List<string> storedIds, List<string> activeIds)
        {
            _resource.MarkAsRead(storedIds, activeIds).Then(Apply).Catch(Failed);
        }

        /// <summary>
        /// Stops the active buff and runs the conflicting one instead.
        /// </summary>
        public void Replace(string activeId, string conflictId)
        {
            _resource.Replace(activeId, conflictId).Then(Apply).Catch(Failed);
        }

        private void Apply(PlayerBuffInfoMessage playerBuffs)
        {
            _playerBuffs = playerBuffs ?? new PlayerBuffInfoMessage();
            if (OnStatusUpdated != null)
            {
                OnStatusUpdated.Invoke();
            }
        }

        private void Failed(Exception error)
        {
            if (OnStatusFailed != null)
            {
                OnStatusFailed.Invoke();
            }
        }
    }
}
