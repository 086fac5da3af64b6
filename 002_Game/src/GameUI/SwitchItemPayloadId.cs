/*
 * Fixed string keys for switch item payload entries; each key's value is the same as its member
 * name.
 */
using UnityEngine;

namespace GameUI
{
	public static class SwitchItemPayloadId
	{
		public const string Slot = "Slot";
		public const string Mode = "Mode";
		public const string Selected = "Selected";
		public const string Currency = "Currency";
		public const string Position = "Position";
	}
}
