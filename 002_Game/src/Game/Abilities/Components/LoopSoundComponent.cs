/*
 * Plays a configured clip on an assigned AudioSource while the ability is active and stops it on
 * deactivate; both steps are skipped when no source is assigned.
 */
using UnityEngine;

namespace Game.Abilities.Components
{
    public class LoopSoundComponent : AbilityComponent
    {
        [SerializeField]
        private AudioSource _audioSource;
        [SerializeField]
        private AudioClip _audioClip;
        
        public override void Activate()
        {
            if (_audioSource == null) return;

            _audioSource.clip = _audioClip;
            _audioSource.Play();
        }

        public override void Deactivate()
        {
            if (_audioSource == null) return;

            _audioSource.Stop();
        }
    }
}
