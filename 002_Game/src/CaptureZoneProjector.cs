/*
 * Sets this object's Projector on or off once, at Awake, from the player's capture-zone visibility
 * setting.
 */
using UnityEngine;

public class CaptureZoneProjector : MonoBehaviour
{
    private void Awake()
    {
        var projector = GetComponent<Projector>();
        if(projector != null && Player.CustomParamsData != null)
        {
            projector.enabled = Player.CustomParamsData.VisibleCaptureZonesEnabled;
        }
    }
}
