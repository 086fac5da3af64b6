/*
 * Abstract Container base for the contexts that App creates by type and runs under a name.
 */
using UnityEngine;

namespace Game.Core
{
	public abstract class Context : Container
	{
		public string ContextName;

		protected Context()
		{
		}
	}
}
