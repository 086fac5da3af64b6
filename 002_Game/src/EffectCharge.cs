/*
 * Drives a timed charge glow: Awake makes the listed renderers share one material and leaves the
 * component disabled. SetActive(true, duration) starts the particles and schedules a
 * heat-then-cool timeline. Update eases the charge toward max or min and writes it into the shader
 * color, then calls SetActive(false) at the end, which stops the particles and snaps the charge
 * back to the minimum.
 */
using UnityEngine;

public class EffectCharge : MonoBehaviour
{

    private delegate float Function(float t);

    [SerializeField]
    private MeshRenderer[]       _renderers;

    [SerializeField]
    private ParticleSystem[]     _chargeAnimations;

    [SerializeField]
    private Shader               _shader;

    [SerializeField]
    private Color                _color;

    [SerializeField]
    private string               _colorModifierShaderPropertyName = "_ColorModifier";

    [SerializeField]
    private float                _chargeColorMultiplier = 1.0f;

    [SerializeField]
    private int                  _minCharge   = 1;

    [SerializeField]
    private int                  _maxCharge   = 20;

    [SerializeField]
    private float                _coolingTime   = 3.0f;

    [SerializeField]
    private float                _heatingSpeed = 1.0f;

    [SerializeField]
    private float                _coolingSpeed = 0.33f;

    /// <summary>
    /// Times are absolute values on Time.realtimeSinceStartup, the unscaled real-time clock.
    /// </summary>
    private float                _currentCharge;
    private float                _targetCharge;
    private float                _startCoolingTime;
    private float                _endTime;

    private int                  _colorModifierID;
    private Material             _material;

    private void Awake()
    {
        for (int i = 0; i < _renderers.Length; ++i)
        {
            MeshRenderer mr = _renderers[i];
            if (mr != null)
            {
                // Only the first non-null renderer supplies the material: its instance copy gets
                // the new shader and is set as sharedMaterial on it and on each later non-null
                // renderer, so one SetVector recolors them all.
                _colorModifierID = Shader.PropertyToID(_colorModifierShaderPropertyName);
                _material = mr.material;
                _material.shader = _shader;
                mr.sharedMaterial = _material;
                ++i;
                for (; i < _renderers.Length; ++i)
                {
                    mr = _renderers[i];
                    if (mr != null)
                    {
                        mr.sharedMaterial = _material;
                    }
                }
                _targetCharge = _minCharge;
                _currentCharge = _minCharge;
                SetMaterialChargeValue(_currentCharge);
                break;
            }
        }
        // Stays disabled until SetActive(true), so Update does nothing before a burst.
        enabled = false;
    }

    private void OnDestroy()
    {
        _material = null;
        _renderers = null;
        _shader = null;
        _chargeAnimations = null;
        _colorModifierShaderPropertyName = null;
    }

    private void Update()
    {
        if (!enabled)
        {
            return;
        }

        UpdateTargetChargeValue();
        SetMaterialChargeValue(_currentCharge);
        if (Time.realtimeSinceStartup > _endTime)
        {
            SetActive(false, 1.0f);
        }
    }

    public void SetActive(bool active, float duration = 1.0f)
    {
        enabled = active;
        SetAnimationsState(active);
        if (!active)
        {
            _currentCharge = _minCharge;
            SetMaterialChargeValue(_currentCharge);
        }
        else
        {
            _endTime = Time.realtimeSinceStartup + duration;
            // Cooling starts coolingTime before the end: duration 5 with coolingTime 3 heats for 2
            // s, then cools for 3 s. A duration shorter than coolingTime cools from the first
            // frame.
            _startCoolingTime = Time.realtimeSinceStartup + duration - _coolingTime;
        }
    }

    private void UpdateTargetChargeValue()
    {
        if (Time.realtimeSinceStartup > _startCoolingTime)
        {
            _targetCharge = _minCharge;
            // Lerp with t = speed × smoothDeltaTime closes that fraction of the remaining gap each
            // frame, an exponential ease. heatingSpeed 1 at 0.02 s per frame moves 2% toward the
            // target.
            _currentCharge = Mathf.Lerp(_currentCharge, _targetCharge, this._coolingSpeed * Time.smoothDeltaTime);
        }
        else {
            _targetCharge = _maxCharge;
            _currentCharge = Mathf.Lerp(_currentCharge, _targetCharge, this._heatingSpeed * Time.smoothDeltaTime);
        }
    }

    private void SetMaterialChargeValue(float chargeValue)
    {
        // RGB is scaled by charge × multiplier and alpha stays 1. Charge 20 with multiplier 1
        // turns a red of 0.5 into 10.
        float color = chargeValue * _chargeColorMultiplier;
        _material.SetVector(_colorModifierID, new Vector4(color * _color.r, color * _color.g, color * _color.b, 1.0f));
    }

    private void SetAnimationsState(bool state)
    {
        for (int i = 0; i < _chargeAnimations.Length; ++i)
        {
            ParticleSystem ps = _chargeAnimations[i];
            // Null entries, and systems whose object is inactive in the hierarchy, are skipped.
            if (ps == null || !ps.gameObject.activeInHierarchy)
            {
                continue;
            }
            if (state)
            {
                ps.Play();
            }
            else {
                ps.Stop();
            }
        }
    }
}
