using System;
using System.Collections.Generic;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.balance;
using Game.Core;
using GameUI;
using MVCS.View.MechEquip;
using Tests.Offers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Equip
{
	/// <summary>
	/// The mech's equip screen (MechView: MechEquipView with its mediator) over the menu started as
	/// example/ does it, against the game server stand-in (MenuStart) with its balance on (the mechs'
	/// weapon slots). It is opened by the hangar's button to it (Hangar.MechView).
	/// </summary>
	[Collection("Network")]
	public class MechViewTests : IDisposable
	{
		private readonly MenuStart _start = new MenuStart(host =>
		{
			// The server's balance on: the mechs' weapon slots (one regular slot each).
			host.Server.Garage.customParamsMessage.ServerBalanceDataEnabled = true;
			host.Server.Balance.Signature = "equip";
			host.Server.Balance.Data = new BalanceData { Mechs = new List<MechBalance>
			{
				new MechBalance { TypeId = "Rhino", Level = 3, DisplayLevel = 3, Rank = 1, Name = "Rhino", HealthPoints = 5200, EquipSlotFlags = new List<int> { 1 } },
				new MechBalance { TypeId = "Spider", Level = 1, DisplayLevel = 1, Rank = 1, Name = "Spider", HealthPoints = 3900, EquipSlotFlags = new List<int> { 1 } }
			} };
		});

		public void Dispose()
		{
			_start.Dispose();
		}

		private void OpenMechView()
		{
			Assert.EndsWith("passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.MechView"));
			_start.Until(() => GameObject.Find("MechView/MechEquip/Info/Level") != null
				&& GameObject.Find("MechView/MechEquip/Info/Level").GetComponent<Text>().text != "");
		}

		private static string Shown(string path)
		{
			return GameObject.Find("MechView/MechEquip/" + path).GetComponent<Text>().text;
		}

		[Fact]
		public void AWeaponEquippedIntoASlotShowsThereAfterTheServersAnswer()
		{
			_start.Host.Server.Player.equipment = new Collection<Equipment>
			{
				new Equipment { id = "gun-1", itemId = "Gun", level = 1, rank = 1, slotNumber = -1 }
			};
			Player.Reload();
			_start.Until(() => Player.isLoaded && Player.equipment.GetEquipmentById("gun-1") != null);
			var changed = false;
			MenuContext.Equipments.onSlotItemChanged += (mechId, slot, item) => changed = true;

			// What the weapon strip's equip button asks (WeaponEquipmentMediator.OnEquipItem).
			MenuContext.Equipments.EquipItemInSlot("mech-2", 0, Player.equipment.GetEquipmentById("gun-1"));
			_start.Until(() => changed);
			MenuContext.CoreGameUI.GarageSelectedMech = Player.garage.GetMechInfoById("mech-2");
			OpenMechView();

			var shown = GameObject.Find("MechView/MechEquip/Weapons/Slot0").GetComponent<EquipmentSlotButton>();
			Assert.Equal("gun-1", shown.Item.Id);
			Assert.Equal("1", Shown("Weapons/Slot0/Level"));
			Assert.Equal("Spider", Shown("Info/Name"));
		}
	}
}
