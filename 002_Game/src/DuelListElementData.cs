/*
 * Player list row data plus the duel Relation used as the element's type.
 */
using BattleMechs.Client.Api.V1.Duels;

public class DuelListElementData : BasePlayerListElementData
{
    public Relation ElementType;
}
