/*
 * Stores serialized color schemes and finds one by its id.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class EnergyShieldColorsProvider : ScriptableObject {

	[SerializeField]
	private List<UiColorScheme> _schemes;


	public EnergyShieldColorsProvider.UiColorScheme SchemeById(string schemeid) {
		// Ordinal comparison of ids; returns null when nothing matches, and the first entry when
		// ids repeat.
		return _schemes.Find(s => string.Equals(s.Id, schemeid));
	}

	[Serializable]
	public class UiColorScheme {
		public string Id;
		public Color Active;
		public Color Delay;
		public Color Glow;
	}

}
