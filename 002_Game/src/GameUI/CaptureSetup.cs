/*
 * Holds capture settings for outline, environment, camera and object placement, and lighting; it
 * has no behaviour, so other code reads these fields directly.
 */
using System;
using UnityEngine;

namespace GameUI
{
    /// <summary>
    /// Serializable lets Unity save and edit instances inline as fields of other components.
    /// </summary>
    [Serializable]
    public class CaptureSetup
    {
        [SerializeField] public Material outlineMaterial = null;
        [SerializeField] public CaptureEnvironment environment = null;

        [SerializeField] public float camOffset = 0;

        [SerializeField] public Vector3 positionOffset = Vector3.zero;
        [SerializeField] public float rotationY = 0;

        [SerializeField] public float outlineOffset = 0;
        [SerializeField] public float outlineTransparency = 0;

        [SerializeField] public Color lightColor;
        [SerializeField] public float lightIntensity;
        [SerializeField] public Color shadowColor;
    }
}
