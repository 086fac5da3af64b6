namespace MVCS.Services.Happenings
{
    /// <summary>
    /// A time-limited event of the menu (a lottery, the permanent gacha): its settings and
    /// whether it runs now.
    /// </summary>
    public interface IHappening
    {
        HappeningSettings Settings { get; }

        bool IsActive();
    }
}
