/*
 * Mail message announcing that the camera or the light used for shadows changed. The param value
 * tells which of the two. By default it uses immediate notification, with an id generated from
 * "ShParams".
 */
using Game.Mail;

using UnityEngine;

namespace Game.LOD
{
    public class ShadowsParamsUpdated : MailMessage
    {
        public Camera cam { get; protected set; }
        public Light light { get; protected set; }
        public ParamUpdated param { get; protected set; }

        public ShadowsParamsUpdated(Camera camera, Light shLight, ParamUpdated par, MailMessage.StorageType stType = MailMessage.StorageType.IMMEDIATE_NOTIFICATION) : base(stType, GenMessageId("ShParams"))
        {
            cam = camera;
            light = shLight;
            param = par;
        }

        public enum ParamUpdated
        {
            CameraUpdated,
            LightUpdated
        }
    }
}
