/*
 * Shows a root status effect on a mech as an extra skinned mesh that fades in and out. UpdateBinds
 * runs only when mesh VFX quality is on and the bound root has a Mech. It subscribes to the mech's
 * status-effect changes. The first time root appears, LoadFx loads the prefab and binds it to the
 * mech's skeleton at alpha 0. It then calls OnEffectsChanged again, so the fade follows whatever
 * the state is by then. Every later change starts FadeFx, which replaces any fade already running.
 */
using BattleMechs.Client.Game;
using Game.Common;
using Game.Core;
using Game.LOD;
using Game.Match;
using System.Collections;
using UnityEngine;

namespace Game.Effects
{
	public class RootFx : MonoBehaviour, MechBinds.IMechBindsDependant
	{
		private static readonly int AlphaShaderProperty = Shader.PropertyToID("_Alpha");
		private const string GeneratedResourcePath = "Generated/Effects/Root";

		[SerializeField] private float _fadeInDuration = 1f;
		[SerializeField] private float _fadeOutDuration = 1f;

		private Mech _mech;
		private SkinnedMeshRenderer _mechRenderer;
		private string _resourcePath;
		private IStatusEffectTarget _target;
		private SkinnedMeshRenderer _effectRenderer;
		private IEnumerator _loadingRoutine;
		private IEnumerator _fadeRoutine;

		/// <summary>
		/// Every "_V1" in the id is removed, so "Foo_V1" maps to "Generated/Effects/Root/Foo_root".
		/// </summary>
		public static string GetPrefabResourcePath(Mech mech)
		{
			var mechId = mech.id.Replace("_V1", string.Empty);
			return $"{GeneratedResourcePath}/{mechId}_root";
		}

		void MechBinds.IMechBindsDependant.UpdateBinds(MechBinds binds)
		{
			var qualityProperties = ApplicationContext.QualityService.GetQualityProperties<CommonQualityProperties>();
			if (!qualityProperties.MeshVfx)
			{
				return;
			}

			_mech = binds.BaseRoot.GetComponent<Mech>();
			if (_mech == null)
			{
				return;
			}

			_mechRenderer = binds.SkinnedMechRender;

			_target = Iface.FindIface<IStatusEffectTarget>(_mech);
			_resourcePath = GetPrefabResourcePath(_mech);
			if (_target != null)
			{
				_target.Changed += OnEffectsChanged;
				// Called once right away, so a root effect that is already active shows without
				// waiting for the next change.
				OnEffectsChanged();
			}
		}

		private void OnDestroy()
		{
			if (_target != null)
			{
				_target.Changed -= OnEffectsChanged;
			}

			if (_loadingRoutine != null)
			{
				StopCoroutine(_loadingRoutine);
			}

			if (_fadeRoutine != null)
			{
				StopCoroutine(_fadeRoutine);
			}
		}

		private void OnEffectsChanged()
		{
			var rootOn = _target.HasEffect(EffectKind.Root);
			if (rootOn && _effectRenderer == null)
			{
				// A non-null routine means a load is in progress, so the request is dropped here.
				// LoadFx re-checks the state when it finishes.
				if (_loadingRoutine == null)
				{
					_loadingRoutine = LoadFx();
					StartCoroutine(_loadingRoutine);
				}
			}
			else
			{
				// When root is off and nothing has been loaded yet, FadeFx exits at once because
				// the renderer is null.
				SetFxVisible(rootOn);
			}
		}

		private void SetFxVisible(bool visible)
		{
			if (_fadeRoutine != null)
			{
				StopCoroutine(_fadeRoutine);
			}

			_fadeRoutine = FadeFx(visible);
			StartCoroutine(_fadeRoutine);
		}

		private IEnumerator LoadFx()
		{
			var resourceService = ApplicationContext.ResourcesService;
			GameObject fxObject;
			if (resourceService.OnlySyncOperations)
			{
				fxObject = resourceService.Load(_resourcePath) as GameObject;
				// The synchronous path also waits one frame before building the effect.
				yield return null;
			}
			else
			{
				var resourceRequest = ApplicationContext.ResourcesService.LoadAsync(_resourcePath, null, gameObject);
				while (!resourceRequest.IsLoaded)
				{
					yield return null;
				}

				if (resourceRequest.Resource == null)
				{
					yield break;
				}

				fxObject = resourceRequest.Resource as GameObject;
			}

			if (fxObject == null)
			{
				yield break;
			}

			_effectRenderer = Instantiate(fxObject, _mech.transform).GetComponent<SkinnedMeshRenderer>();
			var boneList = _effectRenderer.GetComponent<BoneList>();
			// With a BoneList, bones are resolved under the mech's root bone. Without one, the
			// mech renderer's bone array is shared as is, which needs both meshes to use the same
			// bone order.
			_effectRenderer.bones = boneList != null ? boneList.ExtractBones(_mechRenderer.rootBone) : _mechRenderer.bones;
			_effectRenderer.rootBone = _mechRenderer.rootBone;
			_effectRenderer.localBounds = _mechRenderer.localBounds;
			// The effect starts fully transparent so that the first fade-in begins from 0.
			_effectRenderer.material.SetFloat(AlphaShaderProperty, 0);

			// Cleared before calling OnEffectsChanged. Because _effectRenderer is now set, that
			// call goes to SetFxVisible and not back into loading.
			_loadingRoutine = null;
			OnEffectsChanged();
		}

		private IEnumerator FadeFx(bool visible)
		{
			if (_effectRenderer == null)
			{
				yield break;
			}

			if (visible)
			{
				_effectRenderer.enabled = true;
			}

			var duration = visible ? _fadeInDuration : _fadeOutDuration;
			var targetAlpha = visible ? 1f : 0f;
			var material = _effectRenderer.material;

			// The fade starts from the current alpha, so a fade interrupted halfway continues from
			// where it stopped instead of jumping.
			var sourceAlpha = material.GetFloat(AlphaShaderProperty);
			var t = 0f;
			while (t < duration)
			{
				var fx = t / duration + 1;
				// fx runs from 1 to 2, and f = 1.5fx² − 0.5fx³ − 1 eases out from 0 to 1. At fx
				// 1.5, f is 3.375 − 1.6875 − 1 = 0.6875.
				var f = (1.5f * fx * fx) - (0.5f * fx * fx * fx) - 1f;
				material.SetFloat(AlphaShaderProperty, Mathf.Lerp(sourceAlpha, targetAlpha, f));

				yield return null;
				t += Time.deltaTime;
			}

			// The loop ends before f reaches 1, so the exact target alpha is set here.
			material.SetFloat(AlphaShaderProperty, targetAlpha);

			if (!visible)
			{
				// After a fade-out the renderer is disabled. A fade-in re-enables it before the
				// loop.
				_effectRenderer.enabled = false;
			}
		}
	}
}
