/*
 * Sets up a capture scene: environment, outline material, lighting, and target and camera
 * placement.
 */
using GameUI;
using UnityEngine;

namespace Preview
{
    public interface ICaptureSetup
    {
        CaptureEnvironment CreateEnvironment();
        Material CreateOutlineMaterial();
        void ConfigureLight(Light light);
        void PlaceTransforms(Transform targetTransform, Transform cameraTransform);
    }
}
