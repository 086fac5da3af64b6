using System;
using BattleMechs.Client.Message.Buff;

namespace GameUI
{
	/// <summary>
	/// The battle panel listing the player's active buffs (ActiveBuffsView).
	/// </summary>
	public interface IActiveBuffsView : IBattleView
	{
		event EventHandler OnCancelClickEvent;

		void FillList(ClientBuffInfo[] buffs);
	}
}
