/*
 * Serializable pair of a name and a level.
 */
using System;
using UnityEngine;

[Serializable]
public class NameAndLevel {
	public string Name;
	public int Level;

	public NameAndLevel(string name, int level) {
		Name = name;
		Level = level;
	}
}
