/*
 * Keeps a looping firing sound playing while the weapon keeps shooting, then fades it out and
 * stops it. Each DidShotEvent resets a countdown and enables the component, and OnEnable starts
 * the loop. Update scales the volume by the curve sampled at the seconds remaining, and disables
 * the component once the countdown drops below zero. OnDisable then stops the loop and plays the
 * end clip.
 */
using UnityEngine;

namespace Game.Weapon.Sound.Loop
{
    public class ShootLoopWeaponSound : MonoBehaviour
    {
        [SerializeField]
        private ShootingWeapon _weapon;
        [SerializeField]
        private AudioSource _audioSource;
        [SerializeField]
        private AudioClip _endClip;
        [SerializeField]
        private float _length;
        [SerializeField]
        private AnimationCurve _remainingTimeVolume;

        private float _remainingTime;
        private float _originVolume;

        private void Awake()
        {
            _originVolume = _audioSource.volume;
            _weapon.DidShotEvent += OnDidShot;
        }

        private void OnEnable()
        {
            _audioSource.volume = _originVolume;
            _audioSource.Play();
        }

        private void Update()
        {
            if (_remainingTime < 0)
            {
                enabled = false;
                return;
            }

            // The curve is sampled in seconds left, running from _length down to 0.
            _audioSource.volume = _remainingTimeVolume.Evaluate(_remainingTime) * _originVolume;
            _remainingTime -= Time.deltaTime;
        }

        private void OnDisable()
        {
            _audioSource.Stop();
            _audioSource.volume = _originVolume;
            _audioSource.PlayOneShot(_endClip);
        }

        private void OnDestroy()
        {
            if (_weapon != null)
            {
                        _weapon.DidShotEvent -= OnDidShot;
            }
        }

        #region Event handlers

        private void OnDidShot(IShootingWeapon weapon)
        {
            _remainingTime = _length;
            enabled = true;
        }


        #endregion
    }
}
