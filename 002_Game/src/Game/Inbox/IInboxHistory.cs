/*
 * List of inbox records that can be loaded and saved either by an explicit file name or by an
 * assigned one. Applying new records yields a Diff, and the list can be cleared or have outdated
 * records removed for a timestamp.
 */
using System.Collections.Generic;

namespace Game.Inbox
{
    public interface IInboxHistory
    {
        List<IInboxRecord> Records { get; }

        long? LastMsgTimestamp { get; }

        void AssignFileName(string fileName);

        bool Load(string fileName);

        bool Save(string fileName);

        bool Load();

        bool Save();

        Diff Apply(List<IInboxRecord> records);

        void Clear();

        void ClearAndSave();

        bool RemoveOutdatedRecords(long timestamp);

    }
}
