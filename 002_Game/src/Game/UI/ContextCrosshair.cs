/*
 * Crosshair that follows the vertical UI position of the player's target aim point. It shows a hit
 * indicator for a set number of seconds after the player's weapon deals damage. Damage arrives
 * through the mail subscription made in Start, and LateUpdate counts that timer down.
 */
using UnityEngine;
using Game.Common;
using Game.Weapon;
using Game.Match;

namespace Game.UI
{
	using Game.Mail;

	public class ContextCrosshair : ViewportDependentObject, IMailSubscriber<PlayerDealedDamageMessage>
	{
		[SerializeField]
		private float _highlightSecondsCount;
		[SerializeField]
		private GameObject _hitIndicator;

		private Vector3 _position;
		private float _highlightedCounter;

		protected override void Start()
		{
			base.Start();
			// Only y is replaced later, so x and z keep their start values.
			_position = transform.localPosition;
			MailMessenger.Subscribe<PlayerDealedDamageMessage>(this);
		}

		protected override void OnDestroy()
		{
			MailMessenger.Unsubscribe<PlayerDealedDamageMessage>(this);
			_playerTargetUIMetrics = null;
		}

		public void MailReceived(PlayerDealedDamageMessage message)
		{
			if (message.DamageInfo != null)
			{
				IWeapon weapon = message.DamageInfo.causer as IWeapon;

				// Only damage caused by a weapon whose actor is the player actor restarts the
				// timer.
				if (weapon != null && (object)weapon.actor == Actor.PlayerActor.instance)
                    _highlightedCounter = _highlightSecondsCount;
			}
		}

		protected override void LateUpdate()
		{
			base.LateUpdate();

			// With no visible target the timer resets, and returning early leaves the indicator's
			// active state as it was.
			if (!_playerTargetUIMetrics.TargetVisible)
			{
				_highlightedCounter = 0.0f;
				return;
			}

			_position.y = _playerTargetUIMetrics.targetAimPointUIPosition.y;
			transform.localPosition = _position;

			// Counts down in scaled time; for example, 0.5 seconds lasts about 30 frames at 60
			// FPS.
			if (_highlightedCounter > 0)
				_highlightedCounter -= Time.deltaTime;

			_hitIndicator.SetActive(_highlightedCounter > 0);
		}
	}
}
