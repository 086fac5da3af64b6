/*
 * Defines the two kinds an ability UI entry can be: an ability or a module.
 */
using UnityEngine;
using Game.Abilities;
using Game.Abilities.Targeting;
using Game.Actor;
using Game.Services;
using Game.Ui.Abilities.ViewModels;
using Sirenix.OdinInspector;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Game.Ui.Abilities
{
	public enum AbilityUiType
	{
		Ability,
		Module
	}
}
