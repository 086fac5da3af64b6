using System;
using UnityEngine;

namespace Game.Core
{
	/// <summary>
	/// Physics helpers for weapons.
	/// </summary>
	public static class GameCoreUtils
	{
		private const float RaycastStep = 0.01f;

		/// <summary>
		/// Gathers into the buffer every collider on the mask that the segment from one point to
		/// the other passes through, distances counted from the start; the buffer grows when full.
		/// Triggers count only when queryTriggerInteraction is set. Returns how many were found.
		/// </summary>
		public static int RaycastNonAlloc(Vector3 from, Vector3 to, ref RaycastHit[] buffer, int layerMask, bool queryTriggerInteraction)
		{
			Vector3 direction = to - from;
			float length = direction.magnitude;
			if (length <= 0f)
			{
				return 0;
			}

			direction /= length;
			int count = 0;
			float travelled = 0f;
			RaycastHit hit;
			while (travelled < length && Physics.Raycast(from + direction * travelled, direction, out hit, length - travelled, layerMask))
			{
				float hitDistance = travelled + hit.distance;
				// The next cast starts just past this hit, so each collider is met once.
				travelled = hitDistance + RaycastStep;
				if (hit.collider.isTrigger && !queryTriggerInteraction)
				{
					continue;
				}

				if (count == buffer.Length)
				{
					Array.Resize(ref buffer, Math.Max(1, buffer.Length * 2));
				}

				hit.distance = hitDistance;
				buffer[count++] = hit;
			}

			return count;
		}

		/// <summary>
		/// The indexes 0 to count - 1, ordered by the comparison of the items they stand for.
		/// </summary>
		public static int[] SortArrayIndexes(int count, Comparison<int> comparison)
		{
			var indexes = new int[count];
			for (int i = 0; i < count; i++)
			{
				indexes[i] = i;
			}

			Array.Sort(indexes, comparison);
			return indexes;
		}
	}
}
