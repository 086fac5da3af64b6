/*
 * A plain pair of ints; PricesResponseMessage lists these pairs as entry elements.
 */
using System;

namespace BattleMechs.Client
{
	[Serializable]
	public class IntToInt
	{
		public int key;
		public int value;
	}
}
