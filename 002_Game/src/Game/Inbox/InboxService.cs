/*
 * Turns inbox lifecycle hooks into mail messages. PlayerInboxService overrides each InboxService
 * hook, calls the base version first, then posts a matching message that carries itself to
 * MailMessenger. The messages are generic over the inbox type, so a subscriber can listen for one
 * inbox class's events alone. Each message id comes from GenMessageId on the closed generic type
 * name, so messages for PlayerInboxService get different ids from those of any other inbox type.
 */
using System.Collections.Generic;

namespace Game.Inbox
{
  using Mail;

  #region Inbox messages
  /// <summary>
  /// Base for all inbox messages. It adds a typed reference to the inbox that raised the event, so
  /// handlers can query it without casting.
  /// </summary>
  public abstract class InboxMailMessage<T> : MailMessage
      where T : InboxService
  {
    public InboxMailMessage(StorageType storage, string id, T inbox)
        : base(storage, id)
    {
      Inbox = inbox;
    }

    public T Inbox { get; private set; }
  }

  public class InboxReset<T> : InboxMailMessage<T>
      where T : InboxService
  {
    public InboxReset(T inbox)
        : base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId(typeof(InboxReset<T>).ToString()), inbox)
    {
    }
  }

  public class FetchingLaunched<T> : InboxMailMessage<T>
      where T : InboxService
  {
    public FetchingLaunched(T inbox)
        : base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId(typeof(FetchingLaunched<T>).ToString()), inbox)
    {
    }
  }

  public class FetchingCanceled<T> : InboxMailMessage<T>
      where T : InboxService
  {
    public FetchingCanceled(T inbox)
        : base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId(typeof(FetchingCanceled<T>).ToString()), inbox)
    {
    }
  }

  public class FetchingFinished<T> : InboxMailMessage<T>
      where T : InboxService
  {
    public FetchingFinished(T inbox)
        : base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId(typeof(FetchingFinished<T>).ToString()), inbox)
    {
    }
  }

  public class InboxUpdated<T> : InboxMailMessage<T>
      where T : InboxService
  {
    public InboxUpdated(T inbox, Dictionary<IInboxRecord, RecordStatus> diff)
        : base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId(typeof(InboxUpdated<T>).ToString()), inbox)
    {
      // The diff dictionary is stored as the same reference passed by OnCollectionUpdated, not a
      // copy.
      Diff = diff;
    }

    public Dictionary<IInboxRecord, RecordStatus> Diff { get; private set; }
  }

  public class InboxServiceLaunched<T> : InboxMailMessage<T>
      where T : InboxService
  {
    public InboxServiceLaunched(T inbox)
        : base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId(typeof(InboxServiceLaunched<T>).ToString()), inbox)
    {
    }
  }

  public class InboxServiceFinished<T> : InboxMailMessage<T>
      where T : InboxService
  {
    public InboxServiceFinished(T inbox)
        : base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId(typeof(InboxServiceFinished<T>).ToString()), inbox)
    {
    }
  }
  #endregion

  public class PlayerInboxService : InboxService
  {
    public PlayerInboxService() : base(true) { }

    protected override void OnReset()
    {
      // The base hook runs before the message is posted, so subscribers see the inbox after the
      // base class has handled the event.
      base.OnReset();

      MailMessenger.AddMessageToInbox(new InboxReset<PlayerInboxService>(this));
    }

    protected override void OnFetchingLaunched()
    {
      base.OnFetchingLaunched();

      MailMessenger.AddMessageToInbox(new FetchingLaunched<PlayerInboxService>(this));
    }

    protected override void OnFetchingCanceled()
    {
      base.OnFetchingCanceled();

      MailMessenger.AddMessageToInbox(new FetchingCanceled<PlayerInboxService>(this));
    }

    protected override void OnFetchingFinished()
    {
      base.OnFetchingFinished();

      MailMessenger.AddMessageToInbox(new FetchingFinished<PlayerInboxService>(this));
    }

    protected override void OnCollectionUpdated(Dictionary<IInboxRecord, RecordStatus> diff)
    {
      base.OnCollectionUpdated(diff);

      // Forwards the per-record status changes so subscribers can update only the affected
      // records.
      MailMessenger.AddMessageToInbox(new InboxUpdated<PlayerInboxService>(this, diff));
    }

    protected override void OnLaunched()
    {
      base.OnLaunched();

      MailMessenger.AddMessageToInbox(new InboxServiceLaunched<PlayerInboxService>(this));
    }

    protected override void OnFinished()
    {
      base.OnFinished();

      MailMessenger.AddMessageToInbox(new InboxServiceFinished<PlayerInboxService>(this));
    }
  }
}
