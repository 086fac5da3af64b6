/*
 * When enable is set, adds to the mech each component whose name in scriptsNames resolves through
 * Type.GetType and is not already present; names that do not resolve are skipped.
 */
using System;
using UnityEngine;

namespace Game
{
	[RequireComponent(typeof(Mech))]
	public class MechScripts : MonoBehaviour
	{
		[SerializeField] private bool enable;
		[SerializeField] private string[] scriptsNames;
		
		protected void Awake()
		{
			if (!enable)return;
			for (int i = 0; i < scriptsNames.Length; i++)
			{
				string scriptName = scriptsNames[i];
				Type scriptType = Type.GetType(scriptName);
				if (scriptType != null)
				{
					Component component = gameObject.GetComponent(scriptType);
					if (component == null)
						gameObject.AddComponent(scriptType);
				}
			}
		}
	}
}
