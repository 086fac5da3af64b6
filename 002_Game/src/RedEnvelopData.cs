/*
 * Holds references to parts of the red envelope prefab and exposes several of them through
 * getters. The gacha animation controller instantiates this prefab and reads the animation, the
 * particle holder, the open animation parameters and two render-to-texture components from it. It
 * then points the envelope and firework renderers at separate raw images, so each is drawn into
 * its own UI texture.
 */
using Game.Validation;
using GameUI;
using MVCS.View.Gacha.NewGacha.Widgets;
using UnityEngine;

// ReSharper disable once CheckNamespace
public sealed class RedEnvelopData : MonoBehaviour
{
    [SerializeField, ExpectNotNull] private GameObject _particleHolder;
    [SerializeField, ExpectNotNull] private Animation _animation;
    [SerializeField, ExpectNotNull] private Transform _cameraTransform;
    [SerializeField, ExpectNotNull] private OpenAnimationParams _openAnimationParams;
    [SerializeField, ExpectNotNull] private ItemsRendererToTexture _envelopeRenderer;
    [SerializeField, ExpectNotNull] private ItemsRendererToTexture _fireworkRenderer;
    [SerializeField, ExpectNotNull] private EnvelopAnimationEvents _envelopAnimationEvents;

    public GameObject GetParticleHolder()
    {
        return _particleHolder;
    }

    public Animation GetAnimation()
    {
        return _animation;
    }

    public OpenAnimationParams GetOpenAnimationParams()
    {
        return _openAnimationParams;
    }

    public ItemsRendererToTexture GetEnvelopeRenderer()
    {
        return _envelopeRenderer;
    }

    public ItemsRendererToTexture GetFireworkRenderer()
    {
        return _fireworkRenderer;
    }
}
