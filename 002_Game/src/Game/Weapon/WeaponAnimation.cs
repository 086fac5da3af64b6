using UnityEngine;

namespace Game.Weapon
{
	/// <summary>
	/// Plays the shot animation on each shot of the shooting weapon it sits on (or under).
	/// </summary>
	public class WeaponAnimation : MonoBehaviour
	{
		[SerializeField]
		private Animation _animation;
		[SerializeField]
		private string _shotAnimName;

		/// <summary>
		/// True while the last animation played was a shot.
		/// </summary>
		protected bool lastAnimationIsShot;

		protected IShootingWeapon weapon { get; private set; }

		protected new Animation animation
		{
			get { return _animation; }
		}

		protected virtual void Start()
		{
			weapon = GetComponentInParent<IShootingWeapon>();
			if (weapon != null)
			{
				SubscribeToAnimatedEvents();
			}
		}

		protected virtual void OnDestroy()
		{
			if (weapon != null)
			{
				UnsubscribeFromAnimatedEvents();
				weapon = null;
			}
		}

		protected virtual void SubscribeToAnimatedEvents()
		{
			weapon.DidShotEvent += OnShot;
		}

		protected virtual void UnsubscribeFromAnimatedEvents()
		{
			weapon.DidShotEvent -= OnShot;
		}

		private void OnShot(IShootingWeapon shootingWeapon)
		{
			if (_animation != null && !string.IsNullOrEmpty(_shotAnimName))
			{
				lastAnimationIsShot = true;
				_animation.Play(_shotAnimName);
			}
		}
	}
}
