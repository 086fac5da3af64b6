/*
 * Exposes one public RawImage field for assignment in the Unity inspector and has no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextureDebugPopup : MonoBehaviour
{
    public RawImage image;
}
