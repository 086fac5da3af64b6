/*
 * Promise-based buff shop access: All yields a BuffsInfoMessage, while Status, Activate, Replace,
 * DisableAll and MarkAsRead each resolve to a PlayerBuffInfoMessage.
 */
using System.Collections.Generic;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Buff;
using RSG;

namespace BattleMechs.Client
{
	public interface IBuffShopResource
	{
		IPromise<BuffsInfoMessage> All();
		IPromise<PlayerBuffInfoMessage> Status();
		IPromise<PlayerBuffInfoMessage> Activate(string buffId);
		IPromise<PlayerBuffInfoMessage> Replace(string active, string conflict);
		IPromise<PlayerBuffInfoMessage> DisableAll();
		IPromise<PlayerBuffInfoMessage> MarkAsRead(IList<string> storedIds, IList<string> activeIds);
	}
}
