/*
 * Gives clients the player's active BuffInfo entries and stored buffs. It finds buffs by predicate
 * or an active one by id, marks stored and active ids as read, and replaces by an active id and a
 * conflicting id. OnStatusUpdated and OnStatusFailed report how the status fared.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client.Message.Buff;

namespace MVCS
{
    /// <summary>
    /// The buffs on sale and the player's stored and active buffs.
    /// </summary>
    public interface IBuffShopService
    {
        event Action OnStatusUpdated;
        event Action OnStatusFailed;

        bool IsAvailable { get; }
        List<BuffInfo> ActiveBuffs { get; }
        List<StoredBuff> Stored { get; }

        BuffInfo Find(Predicate<BuffInfo> match);
        ActiveBuff FindActive(string buffId);
        List<BuffInfo> FindAll(Predicate<BuffInfo> match);
        void MarkAsRead(List<string> storedIds, List<string> activeIds);
        void Replace(string activeId, string conflictId);
    }
}
