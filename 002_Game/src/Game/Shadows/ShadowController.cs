using Game.LOD;
using Game.Mail;
using UnityEngine;

namespace Game.Shadows
{
	/// <summary>
	/// Ties one collector's shadow light to the camera that views it, and tells listeners of each
	/// change through ShadowsParamsUpdated.
	/// </summary>
	public class ShadowController
	{
		private ShadowCollector _collector;
		private Camera _viewCamera;
		private Light _light;

		public ShadowController(ShadowCollector collector)
		{
			_collector = collector;
		}

		/// <summary>
		/// Shadows are drawn for this camera from the given light from now on; a destroyed controller does nothing.
		/// </summary>
		public void SetViewCamera(Camera camera, Light light)
		{
			if (_collector == null)
				return;
			_viewCamera = camera;
			MailMessenger.AddMessageToInbox(new ShadowsParamsUpdated(_viewCamera, _light, ShadowsParamsUpdated.ParamUpdated.CameraUpdated));
			if (_light != light)
			{
				_light = light;
				MailMessenger.AddMessageToInbox(new ShadowsParamsUpdated(_viewCamera, _light, ShadowsParamsUpdated.ParamUpdated.LightUpdated));
			}
		}

		/// <summary>
		/// Stops drawing for the camera if it is the one viewing; another camera is left as it is.
		/// </summary>
		public void ClearViewCamera(Camera camera)
		{
			if (_viewCamera == null || _viewCamera != camera)
				return;
			_viewCamera = null;
			MailMessenger.AddMessageToInbox(new ShadowsParamsUpdated(null, _light, ShadowsParamsUpdated.ParamUpdated.CameraUpdated));
		}

		/// <summary>
		/// Lets go of the camera, the light and the collector.
		/// </summary>
		public void Destroy()
		{
			_viewCamera = null;
			_light = null;
			_collector = null;
		}
	}
}
