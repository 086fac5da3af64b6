/*
 * Fetches badge counts from the REST API. It sends the last-viewed modification markers of quests
 * and clan so the server can count what is new since then.
 */
using System;
using Game.Requests;
using Game.Core;
using Battlemechs.Messages;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using BattleMechs.Cluster.Interface;
using BattleMechs.ClusterClient;

namespace Game.Core
{

internal sealed class BadgeRequest : Request<BadgeResponseMessage, BadgeRequest>
{
	/// <summary>
	/// This schedule of timeouts, in seconds, is passed to the base request.
	/// </summary>
	private static readonly float[] _timeouts = new[]
	{
		5f, 10f, 10f, 10f, 30f
	};

	public BadgeRequest(OnSuccess onSuccess)
		: base(onSuccess, null, -1, _timeouts) {}

	protected override Holder DoRequest(Action<BadgeResponseMessage> onSuccess, ErrorCallback onFailure)
	{
		return RestApiClient.CommonResource.Badge(MenuContext.QuestsManager.LastModificationViewed, MenuContext.ClanController.LastModificationViewed,
			onSuccess, onFailure);
	}
}

}
