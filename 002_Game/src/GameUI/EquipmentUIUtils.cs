using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// The icons of weapons and modules, loaded from Resources by type id.
	/// </summary>
	public static class EquipmentUIUtils
	{
		private const string WeaponIconsPath = "UI/Icons/Weapons/";
		private const string ModuleIconsPath = "UI/Icons/Modules/";

		public static Texture2D GetIconForWeaponId(string typeId)
		{
			return Resources.Load<Texture2D>(WeaponIconsPath + typeId);
		}

		public static Texture2D GetIconForModuleId(this string typeId)
		{
			return Resources.Load<Texture2D>(ModuleIconsPath + typeId);
		}
	}
}
