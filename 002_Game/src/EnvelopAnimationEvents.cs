/*
 * Wraps two serialized audio sources in public parameterless play and stop methods, so callers
 * holding only this component can start or stop the music and the opening sound independently of
 * each other.
 */
using Game.Validation;
using UnityEngine;

// ReSharper disable once CheckNamespace
public sealed class EnvelopAnimationEvents : MonoBehaviour
{
    [SerializeField, ExpectNotNull] private AudioSource _openMusic;
    [SerializeField, ExpectNotNull] private AudioSource _openEnvelopSound;

    public void PlayMusic()
    {
        _openMusic.Play();
    }

    public void StopMusic()
    {
        _openMusic.Stop();
    }

    public void PlayOpenSound()
    {
        _openEnvelopSound.Play();
    }

    public void StopOpenSound()
    {
        _openEnvelopSound.Stop();
    }
}
