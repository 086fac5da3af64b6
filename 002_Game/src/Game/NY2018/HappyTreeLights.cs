/*
 * Drives one material's emission intensity from an animation curve. Start picks the material at
 * the configured index and records the start time, disabling the component if the renderer, index
 * or material is missing; each Update then evaluates the curve at the seconds elapsed since Start.
 */
using UnityEngine;

namespace Game.NY2018
{
	public class HappyTreeLights : MonoBehaviour
	{
		[SerializeField] private SkinnedMeshRenderer _skinnedMeshRenderer;
		[SerializeField] private int _materialIndex;
		[SerializeField] private AnimationCurve _curve;

		private int _emissionID;
		
		private Material _material;
		
		private float _startTime;
		
		private void Awake()
		{
			_emissionID = Shader.PropertyToID("_EmissionIntensity");
		}
		
		private void Start()
		{
			if (_skinnedMeshRenderer == null)
			{
				enabled = false;
				return;
			}
			
			// Renderer.materials returns this renderer's own material instances, so changing
			// emission does not touch the shared asset.
			var materials = _skinnedMeshRenderer.materials;
			
			if (materials == null || materials.Length <= _materialIndex)
			{
				enabled = false;
				return;
			}

			_material = materials[_materialIndex];
			
			if (_material == null)
			{
				enabled = false;
				return;
			}
			
			_startTime = Time.time;
		}

		private void Update()
		{
			var dt = Time.time - _startTime;
			
			var value = _curve.Evaluate(dt);
			
			_material.SetFloat(_emissionID, value);
		}
	}
}
