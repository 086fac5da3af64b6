/*
 * Tests PlayerProfileStorageService against a fake hangar installed as
 * PhotonCloud.OperationHandler. The handler decodes each GetPlayerInfo request, records the ids
 * asked for, and answers with one profile per id, named "n" plus the id. The first test checks
 * that a second lookup of a known id is answered at once, with no new request. The second checks
 * that a clan mail message makes the next lookup go to the hangar again.
 */
using System.Collections.Generic;
using System.IO;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Players;
using ExitGames.Client.Photon;
using Game.Core;
using Game.Mail;
using Game.Network;
using UnityEngine;
using Xunit;
using ApiPlayer = BattleMechs.Client.Api.V1.Players.Player;

namespace Tests.Misc
{
	/// <summary>
	/// Player profiles are asked of the hangar (PhotonCloud.OperationHandler answers as it) and
	/// kept: a lookup of known players is answered at once, a clan change makes the next lookup ask again.
	/// </summary>
	[Collection("Network")]
	public class PlayerProfileStorageTests : System.IDisposable
	{
		private readonly ProtoSerializer _serializer = new ProtoSerializer();
		/// <summary>
		/// Each entry is one request's id list, so Count is the number of hangar round trips.
		/// </summary>
		private readonly List<List<string>> _asked = new List<List<string>>();

		public PlayerProfileStorageTests()
		{
			Tests.Social.SocialHangar.Start();
			// The handler is installed per test and cleared in Dispose, so other tests in the
			// Network collection never reach this hangar.
			PhotonCloud.OperationHandler = Hangar;
		}

		public void Dispose()
		{
			PhotonCloud.OperationHandler = null;
		}

		private OperationResponse Hangar(PhotonPeer peer, byte code, Dictionary<byte, object> parameters)
		{
			// Any operation other than a GetPlayerInfo request gets null, so this handler leaves
			// it unanswered.
			if (code != OperationCode.REQUEST || (string)parameters[ParameterCode.REQUEST_ID] != Routing.Player.GetPlayerInfo)
				return null;
			GetPlayerInfoRequest request;
			using (var stream = new MemoryStream((byte[])parameters[ParameterCode.DATA]))
				request = (GetPlayerInfoRequest)_serializer.Deserialize(stream, null, typeof(GetPlayerInfoRequest));
			_asked.Add(request.PlayerIds);
			// ConvertAll keeps the request's order, so the ids "a" and "b" give the names "na" and
			// "nb".
			var answer = new GetPlayersResponse { Players = request.PlayerIds.ConvertAll(id => new PlayerProfile { Player = new ApiPlayer { Id = id, Name = "n" + id } }) };
			var response = new OperationResponse { OperationCode = code, ReturnCode = ErrorCode.OK };
			// The request id and number are echoed unchanged from the request into the response.
			response[ParameterCode.REQUEST_ID] = parameters[ParameterCode.REQUEST_ID];
			response[ParameterCode.REQUEST_NUMBER] = parameters[ParameterCode.REQUEST_NUMBER];
			using (var stream = new MemoryStream())
			{
				_serializer.Serialize(stream, answer);
				response[ParameterCode.DATA] = stream.ToArray();
			}
			return response;
		}

		[Fact]
		public void ProfilesComeFromTheHangarOnceThenFromTheCache()
		{
			var service = new PlayerProfileStorageService();
			service.Begin();
			List<PlayerProfile> fetched = null;
			List<PlayerProfile> cached = null;
			Holder cachedHolder = new SimpleHolder();

			service.GetPlayerProfiles(new List<string> { "a", "b" }, (holder, profiles) => fetched = profiles);
			EngineLoop.RunUntil(() => fetched != null, 200);
			// A cached id is answered inside the call: the callback runs without any frame being
			// run, and the returned holder is null because nothing is pending.
			cachedHolder = service.GetPlayerProfile("b", (holder, profiles) => cached = profiles);
			service.End();

			Assert.Equal(new[] { "na", "nb" }, fetched.ConvertAll(p => p.Player.Name));
			Assert.Null(cachedHolder);
			Assert.Equal("nb", cached[0].Player.Name);
			// Only the first batch of ids reached the hangar.
			Assert.Single(_asked);
		}

		[Fact]
		public void ClanChangeMakesTheNextLookupAskAgain()
		{
			var service = new PlayerProfileStorageService();
			service.Begin();
			List<PlayerProfile> fetched = null;
			service.GetPlayerProfile("a", (holder, profiles) => fetched = profiles);
			EngineLoop.RunUntil(() => fetched != null, 200);
			fetched = null;

			// A CLAN_MEMBER_KICKED clan message is delivered at once, ahead of the next lookup, so
			// the cache is already stale when the lookup asks.
			MailMessenger.AddMessageToInbox(new LocalClanMailMessage(NotificationType.CLAN_MEMBER_KICKED));
			MailMessenger.ForceDeliverMessages();
			service.GetPlayerProfile("a", (holder, profiles) => fetched = profiles);
			EngineLoop.RunUntil(() => fetched != null, 200);
			service.End();

			// The stale cache is fetched anew in the background, and the lookup, missing it, asks too.
			Assert.Equal(3, _asked.Count);
			Assert.Equal("na", fetched[0].Player.Name);
		}
	}
}
