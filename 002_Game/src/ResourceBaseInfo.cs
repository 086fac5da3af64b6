/*
 * Serializable IdWithType whose constructor stores the type id, level and rank it is given.
 */
using System;
using BattleMechs.Client.Message;

[Serializable]
public class ResourceBaseInfo : IdWithType
{
	public ResourceBaseInfo(string typeId, int level, int rank)
	{
		this.typeId = typeId;
		this.level = level;
		this.rank = rank;
	}
}
