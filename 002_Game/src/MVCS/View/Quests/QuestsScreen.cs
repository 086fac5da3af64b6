/*
 * Has a single member, so default(QuestsScreen) is TabIntent.
 */
namespace MVCS.View.Quests
{
    public enum QuestsScreen
    {
        TabIntent
    }
}
