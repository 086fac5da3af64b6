/*
 * Declares two enums for the upgrade popup: the kind of item being upgraded, and the states the
 * popup can be in. The states run from ready, through in progress and animation, to limits such as
 * maximum level or too low a level.
 */
using Core.Model;
using Game.Analitics.UI;
using Game.Core;
using Game.Core.View;
using Game.Core.View.Configs;
using Game.Core.View.Popups;
using Game.Localization;
using GameCore.AlneviaCommon;
using GameCore.AlneviaCommon.Player;
using JsonFx.Json;
using PS.Core;
using UnityEngine;
using UnityEngine.UI;
using ModelData = ModelDataLib.ModelData;

namespace GameUI
{
	//===========================
	enum EUpgradeItemType
	{
		UpgradeItemMech,
		UpgradeItemEquipment,
		UpgradeItemUnknown
	}

	//==========================================
	enum EPopupState 
	{
		UpgradePopupStateReadyToUpgrade,  
		UpgradePopupStateInProgress, 
		UpgradePopupStateProceedAnimation, 
		UpgradePopupStateMaximumUpgradeLevel,
		UpgradePopupStateNotEnoughLevel,
		UpgradePopupStateAdvanceToNextLevel,
		UpgradePopupStateNextRankUpgrade

	}
}
