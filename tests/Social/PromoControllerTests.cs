/*
 * Runs a PromoController against a LoopbackServer that serves the proposals XML over REST, and
 * collects the ProposalMailMessage the controller sends. The constructor sets up the game app, a
 * task manager and a single Client, points RestApiClient at the server, subscribes to mail and
 * runs two frames. Fetch sets the server's reply, calls the controller and waits for both the HTTP
 * request and new mail, then runs two more frames for any later mail.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using BattleMechs.Client;
using Game.Core;
using Game.Mail;
using Tests.Network;
using UnityEngine;
using Xunit;

namespace Tests.Social
{
	/// <summary>
	/// The promo controller reads the active proposals (proposal/active over REST) and tells which
	/// appeared, which went and which promo is current.
	/// </summary>
	[Collection("Network")]
	public class PromoControllerTests : System.IDisposable, IMailSubscriber<ProposalMailMessage>
	{
		private readonly LoopbackServer _server = new LoopbackServer();
		private readonly List<ProposalMailMessage> _mail = new List<ProposalMailMessage>();

		public PromoControllerTests()
		{
			Tests.Core.GameApp.Running();
			ApplicationContext.Manager = new Tasks.Manager();
			// Only one Client is created, even when an earlier test already left one in the scene.
			if (Object.FindObjectOfType<Client>() == null)
				new GameObject("Client").AddComponent<Client>();
			RestApiClient.API_URL = _server.Url;
			MailMessenger.Subscribe(this);
			EngineLoop.RunFrames(2);
		}

		public void Dispose()
		{
			MailMessenger.Unsubscribe(this);
			_server.Dispose();
		}

		public void MailReceived(ProposalMailMessage message)
		{
			_mail.Add(message);
		}

		/// <summary>
		/// endShow is in the same units as currentServerTime; the test adds 90500 and expects a
		/// countdown of 85 to 90, so it is milliseconds counted down in whole seconds.
		/// </summary>
		private static string Proposal(string id, bool isPromo, long endShow)
		{
			return string.Format("<proposals><id>{0}</id><playerEndShow>{1}</playerEndShow><isPromo>{2}</isPromo></proposals>",
				id, endShow, isPromo ? "true" : "false");
		}

		private void Fetch(PromoController controller, string proposals)
		{
			_server.Text = "<allProposalsMessage>" + proposals + "</allProposalsMessage>";
			int requests = _server.Requests.Count;
			int mail = _mail.Count;
			controller.Fetch();
			var watch = Stopwatch.StartNew();
			// Loops until a new request and a new mail have both arrived, capped at 5000 ms; the
			// short sleep gives the server thread time to reply.
			while ((_server.Requests.Count == requests || _mail.Count == mail) && watch.ElapsedMilliseconds < 5000)
			{
				EngineLoop.RunFrame();
				Thread.Sleep(2);
			}
			EngineLoop.RunFrames(2);
		}

		[Fact]
		public void ActiveProposalsMakeTheCurrentPromoAndTellWhatCameAndWent()
		{
			// 90500 ms ahead is 90 seconds after dropping the fraction; the range down to 85
			// allows for time passing before the check.
			long inNinetySeconds = ServerTimeUtils.currentServerTime + 90500;
			var controller = new PromoController();

			Fetch(controller, Proposal("bank", false, 0) + Proposal("starter", true, inNinetySeconds));

			Assert.StartsWith("GET /api/proposal/active", _server.Requests[0]);
			Assert.Equal("starter", controller.CurrentPromo.Id);
			Assert.InRange(controller.CurrentPromo.GetCountdown(), 85, 90);
			// Both proposals are announced as activated, but only the promo one, starter, becomes
			// CurrentPromo.
			Assert.Equal(2, _mail.FindAll(m => m is ProposalActivateMailMessage).Count);
			Assert.Same(controller.CurrentPromo, _mail.Find(m => m is CurrentPromoChangedMailMessage).Promo);

			_mail.Clear();
			// Starter is missing from the second reply, so it is announced as deactivated and the
			// current promo is cleared; bank was already active and brings no new activation.
			Fetch(controller, Proposal("bank", false, 0));

			Assert.Null(controller.CurrentPromo);
			Assert.Equal("starter", _mail.Find(m => m is ProposalDeactivateMailMessage).Promo.Id);
			Assert.Null(_mail.Find(m => m is ProposalActivateMailMessage));
			// A promo built from an empty ProposalMessage reports -1 as its countdown.
			Assert.Equal(-1, new PromoController.Promo(new BattleMechs.Client.Message.ProposalMessage()).GetCountdown());
		}
	}
}
