using System.Collections;
using Game.Core;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// Draws a mech or an equipment item into its RawImage: the model is made, put in a copy of the
	/// capture stage, the stage's camera renders it into a texture, and the stage goes away.
	/// </summary>
	[RequireComponent(typeof(RawImage))]
	public class EquipmentRenderer : MonoBehaviour
	{
		[SerializeField] private Preview.CaptureSetup _setup;
		[SerializeField] private int _width = 512;
		[SerializeField] private int _height = 512;

		private RenderTexture _texture;

		/// <summary>
		/// An owned mech is drawn with its mounted equipment, a shop mech with its type's defaults.
		/// </summary>
		public void RenderMech(MechFullInfo mech)
		{
			Render(mech.CreateMech() as Component);
		}

		public void RenderEquipment(string typeId)
		{
			Render(EquipmentFactory.MakeEquipment(typeId) as Component);
		}

		/// <summary>
		/// On the next frame, once a freshly made row has its layout.
		/// </summary>
		public void DeferredRenderMechWithDefaultEquip(MechFullInfo mech)
		{
			StartCoroutine(NextFrame(() => Render(HangarMechFactory.SpawnMech(mech, mech.DefaultEquipmentAsSlotsKeyValuePair) as Component)));
		}

		public void DeferredRenderEquipment(string typeId)
		{
			StartCoroutine(NextFrame(() => RenderEquipment(typeId)));
		}

		private static IEnumerator NextFrame(System.Action action)
		{
			yield return null;
			action();
		}

		/// <summary>
		/// Nothing to draw (no model or no stage) hides the image.
		/// </summary>
		private void Render(Component model)
		{
			var image = GetComponent<RawImage>();
			var stage = model != null && _setup != null ? _setup.CreateEnvironment() : null;
			var camera = stage != null ? stage.GetComponentInChildren<Camera>() : null;
			if (camera == null)
			{
				if (model != null)
				{
					Destroy(model.gameObject);
				}
				if (stage != null)
				{
					Destroy(stage.gameObject);
				}
				image.enabled = false;
				return;
			}
			var light = stage.GetComponentInChildren<Light>();
			if (light != null)
			{
				_setup.ConfigureLight(light);
			}
			model.transform.SetParent(stage.transform, false);
			_setup.PlaceTransforms(model.transform, camera.transform);
			if (_texture == null)
			{
				_texture = new RenderTexture(_width, _height, 16);
			}
			camera.targetTexture = _texture;
			camera.Render();
			camera.targetTexture = null;
			image.texture = _texture;
			image.enabled = true;
			Destroy(stage.gameObject);
		}

		private void OnDestroy()
		{
			if (_texture != null)
			{
				Destroy(_texture);
			}
		}
	}
}
