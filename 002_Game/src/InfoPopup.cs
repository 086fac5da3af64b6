/*
 * InfoPopup derives everything from UniversalPopup and declares no members of its own.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using Action = System.Action;
using ClientCommon;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Clans;
using Game;
using Game.Localization;
using I2.Loc;

using GameResources;

public class InfoPopup : GameUI.UniversalPopup { }
