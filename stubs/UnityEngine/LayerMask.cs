// Stands in for Unity's LayerMask: a bit mask of layers, with the built-in layer names.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct LayerMask
	{
		private static readonly string[] Names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
		private int m_Mask;

		public int value
		{
			get { return m_Mask; }
			set { m_Mask = value; }
		}

		public static implicit operator int(LayerMask mask)
		{
			return mask.m_Mask;
		}

		public static implicit operator LayerMask(int intVal)
		{
			return new LayerMask { m_Mask = intVal };
		}

		public static int NameToLayer(string layerName)
		{
			return Array.IndexOf(Names, layerName);
		}

		public static string LayerToName(int layer)
		{
			return layer >= 0 && layer < Names.Length ? Names[layer] ?? string.Empty : string.Empty;
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (var name in layerNames)
			{
				int layer = NameToLayer(name);
				if (layer >= 0)
					mask |= 1 << layer;
			}
			return mask;
		}
	}
}
