using System;
using BattleMechs.Client.Message;
using Game.Core;

namespace BattleMechs.Client
{
	/// <summary>
	/// Client for the "mech" endpoints: the player's mechs. Each call returns the Holder for the
	/// request.
	/// </summary>
	public class MechResource : AbstractResource
	{
		public MechResource() : base("mech") {}

		/// <summary>
		/// One of the player's mechs as the server has it now ("mech/info/{id}").
		/// </summary>
		public Holder Info(string mechId, Action<MechMessage> onSuccess, ErrorCallback onError)
		{
			return DoGet("info", mechId, onSuccess, onError);
		}

		/// <summary>
		/// Buys a mech of the type (the message's id) into the hangar slot ("mech/buy"); the server
		/// takes its price and answers the new mech.
		/// </summary>
		public Holder Buy(AddAndEquipMessage message, Action<MechBuyMessage> onSuccess, ErrorCallback onError)
		{
			return DoPost("buy", message, onSuccess, onError);
		}

		/// <summary>
		/// Puts the player's mech into a preset's hangar slot ("mech/equip"); the server answers the
		/// mech.
		/// </summary>
		public Holder Equip(IdWithSlotMessage message, Action<MechMessage> onSuccess, ErrorCallback onError)
		{
			return DoPost("equip", message, onSuccess, onError);
		}

		/// <summary>
		/// Starts the mech's paid upgrade to the level ("mech/upgrade/{level}"); the server takes
		/// the soft price and answers the running upgrade.
		/// </summary>
		public Holder Upgrade(string mechId, string typeId, int level, string sourceUI, Action<UpgradeResponse> onSuccess, ErrorCallback onError)
		{
			return DoPost("upgrade/" + level, new BeanWithId { id = mechId }, onSuccess, onError);
		}

		/// <summary>
		/// Ends the mech's running upgrade at once for hard currency ("mech/skipupgrade/{level}").
		/// </summary>
		public Holder SkipUpgrade(string mechId, string typeId, int level, string sourceUI, Action<UpgradeEndResponse> onSuccess, ErrorCallback onError)
		{
			return DoPost("skipupgrade/" + level, new BeanWithId { id = mechId }, onSuccess, onError);
		}

		/// <summary>
		/// Upgrades the mech at once for its fast-upgrade price ("mech/fastupgrade/{level}").
		/// </summary>
		public Holder FastUpgrade(string mechId, string typeId, int level, string sourceUI, Action<UpgradeEndResponse> onSuccess, ErrorCallback onError)
		{
			return DoPost("fastupgrade/" + level, new BeanWithId { id = mechId }, onSuccess, onError);
		}

		/// <summary>
		/// Takes a rewarded video watched at the place off the mech's running upgrade
		/// ("mech/upgradebyvideo/{place}"); the answer is the upgrade with the time left.
		/// </summary>
		public Holder UpgradeByVideo(string itemId, VideoAdInGame placement, Action<UpgradeResponse> onSuccess, ErrorCallback onError)
		{
			return DoPost("upgradebyvideo/" + placement, new BeanWithId { id = itemId }, onSuccess, onError);
		}
	}
}
