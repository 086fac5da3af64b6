/*
 * Converts a byte count to KB, MB or GB by dividing by 1024 at most twice; 3145728 bytes gives 3
 * with unit MB.
 */
using System;

using UnityEngine;

namespace Game.Core.NetworkSatistic
{
	public static class Math
	{
		public static double Rescale( ulong memSizeInBytes, out Unit unit )
		{
			unit = Unit.KB;

			double retSize = memSizeInBytes / 1024d;

			if( retSize >= 1024 )
			{
				unit = Unit.MB;
				retSize = retSize / 1024d;
			}

			if( retSize >= 1024 )
			{
				unit = Unit.GB;
				retSize = retSize / 1024d;
			}
			return retSize;

		}
	}
}
