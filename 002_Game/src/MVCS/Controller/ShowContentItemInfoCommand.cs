using BattleMechs.Client.Message.Gacha.Reward;
using Game.Core;
using Game.Localization;
using GameUI;
using Solvovel.App.MVCS.Commands;
using Zenject;

namespace MVCS.Controller
{
	/// <summary>
	/// Shows a content item's (a reward's, a shard's) name and description in UniversalPopup, as the
	/// game names that kind elsewhere: a mech, equipment or module by its full info (the hangar's
	/// info buttons), a shard by what it builds (the workshop's rows), hard and soft as gold and
	/// silver (the welcome bonus); anything else by its id's text.
	/// </summary>
	public class ShowContentItemInfoCommand : ICommand
	{
		[Inject] private ContentItemInfo _item;

		public void Execute()
		{
			switch (_item.Type)
			{
				case "MECH":
					Show(new MechFullInfo(_item.Id));
					break;
				case "EQUIP":
					Show(new EquipmentFullInfo(_item.Id));
					break;
				case "MODULE":
					Show(new ModuleFullInfo(_item.Id));
					break;
				case "SHARD":
					UniversalPopup.CreateSimple(PlayerContext.ShardsService.GetShardEntityName(_item.Id), string.Empty);
					break;
				case "CURRENCY" when _item.Id == Price.CurrencyType.HARD.TypeId:
					ShowWelcomeBonusTexts("gold");
					break;
				case "CURRENCY" when _item.Id == Price.CurrencyType.SOFT.TypeId:
					ShowWelcomeBonusTexts("silver");
					break;
				default:
					UniversalPopup.CreateSimple(Localization.GetText(_item.Id, true), string.Empty);
					break;
			}
		}

		private static void Show(IHaveCommonInfo info)
		{
			UniversalPopup.CreateSimple(info.Name, info.Description);
		}

		private static void ShowWelcomeBonusTexts(string currency)
		{
			UniversalPopup.CreateSimple(Localization.GetText("hangar/welcome_bonus/" + currency + "_title", true),
				Localization.GetText("hangar/welcome_bonus/" + currency + "_desc", false));
		}
	}
}
