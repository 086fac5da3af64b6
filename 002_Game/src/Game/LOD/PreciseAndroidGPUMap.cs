/*
 * Serializable pair of string fields, GPUAndHD and Quality.
 */
using System;


namespace Game.LOD
{
	[Serializable]
	public class PreciseAndroidGPUMap
	{
		public	string	GPUAndHD;
		public	string	Quality;
	}
}
