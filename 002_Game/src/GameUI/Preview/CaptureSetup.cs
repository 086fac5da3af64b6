/*
 * Prepares an off-screen capture of a 3D target. It spawns a copy of the environment prefab far
 * above the origin, clones and configures an outline material, sets the light's colour and
 * intensity, and places the target and camera. All tunable values come from serialized fields. One
 * helper writes the outline parameters, so creating the material and updating it in the editor set
 * the same values.
 */
using System.Diagnostics;
using Preview;
using UnityEngine;

namespace GameUI.Preview
{
    public class CaptureSetup : MonoBehaviour, ICaptureSetup
    {
        [SerializeField] private CaptureEnvironment _environment;
        [SerializeField, Range(0, 360)] private float _rotation;

        [Header("Outline")] [SerializeField] private Material _outlineMaterial;

        [Header("Positioning")] [SerializeField] private float _cameraOffset = 30f;
        [SerializeField] private Vector3 _positionOffset = new Vector3(0f, 0.5f, 0f);
        [SerializeField] private float _outlineOffset = 0.04f;
        [SerializeField, Range(0, 1)] private float _outlineTransparency = 0.5f;

        [Header("Light")] [SerializeField] private Color _lightColor = Color.white;
        [SerializeField] private float _lightIntensity = 1.2f;

        public CaptureEnvironment CreateEnvironment()
        {
            if (_environment == null)
            {
                return null;
            }

            // Spawning 5000 units up keeps the capture set away from the rest of the scene. With
            // no prefab assigned, callers get null instead of an instance.
            var result = Instantiate(_environment, Vector3.up * 5000f, Quaternion.identity);
            return result;
        }

        public Material CreateOutlineMaterial()
        {
            // Each call returns a new copy, so changing its parameters never touches the shared
            // asset.
            var mtl = new Material(_outlineMaterial);
            SetupOutlineMaterialParams(mtl);
            return mtl;
        }

        public void ConfigureLight(Light captureLight)
        {
            captureLight.color = _lightColor;
            captureLight.intensity = _lightIntensity;
        }

        public void PlaceTransforms(Transform targetTransform, Transform cameraTransform)
        {
            targetTransform.localRotation = Quaternion.AngleAxis(_rotation, Vector3.up);
            // Puts the camera _cameraOffset units behind the target's bounds centre, along the
            // camera's own forward axis, then subtracts _positionOffset. With the defaults, a
            // centre of (0,1,0) and forward of (0,0,1), the camera lands at (0,0.5,-30).
            cameraTransform.position = targetTransform.GetBounds().center - cameraTransform.forward * _cameraOffset - _positionOffset;
        }

        /// <summary>
        /// The Conditional attribute drops calls to this method from builds without UNITY_EDITOR,
        /// so live outline tweaks happen only in the editor.
        /// </summary>
        [Conditional("UNITY_EDITOR")]
        public void UpdateOutlineMaterial(Material material)
        {
            SetupOutlineMaterialParams(material);
        }

        private void SetupOutlineMaterialParams(Material material)
        {
            material.SetFloat("_NormalOffsetScale", _outlineOffset);
            material.SetFloat("_OutlineTransparency", _outlineTransparency);
        }
    }
}
