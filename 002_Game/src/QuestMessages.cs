using Game.Mail;

/// <summary>
/// Сообщение о пропуске квеста
/// </summary>
public class QuestSkippedMailMessage : MailMessage
{
    /// <summary>
    /// Each message class gets its own id from its type; all three are sent as immediate
    /// notifications.
    /// </summary>
    public QuestSkippedMailMessage() : base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<QuestSkippedMailMessage>())
    {
    }
}

/// <summary>
/// Сообщение о выполнении квеста
/// </summary>
public class QuestFinishedMailMessage : MailMessage
{
    public QuestFinishedMailMessage(BattleMechs.Client.Message.QuestInfo quest) : base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<QuestFinishedMailMessage>())
    {
        Quest = quest;
    }

    public BattleMechs.Client.Message.QuestInfo Quest { get; private set; }
}

/// <summary>
/// Квестовое сообщения об ошибке, приводящие к отсутствию перехода к следующему квесту
/// </summary>
public class QuestErrorReceivedMailMessage : MailMessage
{
    public QuestErrorReceivedMailMessage(PlayerRequestFailInfo failInfo) : base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<QuestErrorReceivedMailMessage>())
    {
        // Keeps the fail info of the request that stopped the quest from advancing.
        FailInfo = failInfo;
    }

    public PlayerRequestFailInfo FailInfo { get; private set; }
}
