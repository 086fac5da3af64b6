using System;

namespace Game.Mail
{
    /// <summary>
    /// Base for messages routed by MailMessenger: MailType picks immediate delivery or
    /// dedup-and-store, and Id is the key used for long-term dedup.
    /// </summary>
    public class MailMessage
    {
        public enum StorageType
        {
            IMMEDIATE_NOTIFICATION,
            LONGTERM_NOTIFICATION
        }

        public string Id
        {
            get;
            protected set;
        }

        public StorageType MailType
        {
            get;
            protected set;
        }

        /// <summary>
        /// One counter shared by every subclass, so ids generated in a run never repeat, whatever
        /// the prefix.
        /// </summary>
        private static int idToGen = 0;

        protected MailMessage()
        {
        }

        public MailMessage(StorageType storage, string id = null)
        {
            MailType = storage;
            Id = id;

            if (storage == StorageType.LONGTERM_NOTIFICATION)
            {
            }
        }

        public virtual void OnMarkedAsRead(Action onSuccess, Action onError)
        {
        }

        public virtual bool IsProcessed()
        {
            // Returning false lets MailMessenger deliver the message; subclasses return true to
            // have queued copies skipped.
            return false;
        }

        protected static string GenMessageId(string prefix)
        {
            // Appends the counter and then increments it, e.g. the first call with "Foo" gives
            // "Foo0".
            return prefix + idToGen++;
        }

        protected static string GenMessageId<T>()
        {
            // Type.ToString gives the full name, namespace included, as the prefix.
            return GenMessageId(typeof(T).ToString());
        }
    }
}
