/*
 * Tests the offer tooltip through mail: a posted, force-delivered message reaches the tooltip,
 * which shows its balloon at the service's target transform for the message's time. The
 * constructor registers a fresh OfferTooltipsService and builds the tooltip object with its text
 * and balloon tween. It wires them into private fields by reflection. Dispose destroys the object
 * and clears the service. The second test posts a dialog state change so that a waiting message
 * shows once a target exists.
 */
using System.Reflection;
using BattleMechs.Client.Message;
using Game.Core;
using Game.Mail;
using Game.Offers;
using Game.Offers.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Offers
{
	/// <summary>
	/// The offer tooltip pops its balloon up at the offers button (OfferTooltipsService) for the
	/// message's time, then hides; a message that comes while there is no button waits for one.
	/// </summary>
	public class OfferTooltipTests : System.IDisposable
	{
		private readonly OfferTooltip _tooltip;
		private readonly BaloonTween _balloon;
		private readonly Text _text;

		public OfferTooltipTests()
		{
			Tests.Core.GameApp.Running();
			MenuContext.OfferTooltipsService = new OfferTooltipsService();
			var go = new GameObject("OfferTooltip");
			_balloon = go.AddComponent<BaloonTween>();
			_text = new GameObject("Text").AddComponent<Text>();
			_text.transform.SetParent(go.transform, false);
			_tooltip = go.AddComponent<OfferTooltip>();
			// The tooltip reads these private fields, so they must be set before any message
			// arrives.
			Set("_tooltipText", _text);
			Set("_tweeningBehaviour", _balloon);
		}

		public void Dispose()
		{
			Object.DestroyImmediate(_tooltip.gameObject);
			MenuContext.OfferTooltipsService = null;
		}

		private void Set(string field, object value)
		{
			typeof(OfferTooltip).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(_tooltip, value);
		}

		/// <summary>
		/// Forcing delivery lets the tooltip react before Post returns.
		/// </summary>
		private static void Post(MailMessage message)
		{
			MailMessenger.AddMessageToInbox(message);
			MailMessenger.ForceDeliverMessages();
		}

		[Fact]
		public void BalloonShowsAtTheButtonForItsTimeThenHides()
		{
			var button = new GameObject("OffersButton").transform;
			button.position = new Vector3(3f, 4f, 0f);
			MenuContext.OfferTooltipsService.TargetTransform = button;

			Post(new OfferTooltipMailMessage("offers/tip", 1000f, new Collection<string> { "o1" }));
			var shown = _tooltip.gameObject.activeSelf;
			// Frame counts are seconds divided by EngineLoop.FrameTime: after 0.5 s the balloon is
			// shown, and after 1.5 s more it has hidden.
			EngineLoop.RunFrames((int)(0.5f / EngineLoop.FrameTime));
			var stateAfterHalfSecond = _balloon.State;
			var position = _balloon.transform.position;
			EngineLoop.RunFrames((int)(1.5f / EngineLoop.FrameTime));

			Assert.True(shown);
			Assert.False(string.IsNullOrEmpty(_text.text));
			Assert.Equal(BaloonTweenStates.Shown, stateAfterHalfSecond);
			Assert.Equal(button.position, position);
			Assert.False(_balloon.InProgress);
			Assert.False(_tooltip.gameObject.activeSelf);
		}

		[Fact]
		public void MessageWithoutButtonWaitsForTheNextUiChange()
		{
			Post(new OfferTooltipMailMessage("offers/tip", 1000f, null));
			var shownWithoutButton = _tooltip.gameObject.activeSelf;
			MenuContext.OfferTooltipsService.TargetTransform = new GameObject("OffersButton").transform;

			// A dialog state change is the UI change that makes the waiting message try again, now
			// that a target exists.
			Post(new DialogStateUpdatedMessage(null, default(DialogStateUpdatedMessage.DialogState)));

			Assert.False(shownWithoutButton);
			Assert.True(_tooltip.gameObject.activeSelf);
			// No frames run after the post, so only the tween's starting state is checked.
			Assert.Equal(BaloonTweenStates.Forward, _balloon.State);
		}
	}
}
