/*
 * Squad-changed message subtype; SquadManager handles it by leaving the current squad.
 */
namespace Game.Mail
{
    public class SquadLeaveMessage : SquadInstanceChangedMessage
    {

    }
}
