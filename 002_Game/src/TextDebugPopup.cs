/*
 * Holds a serialized Text field, a static prefab path and two private Action fields, and defines
 * no methods.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TextDebugPopup : MonoBehaviour
{
    private static string _prefabPath = "UI/Popups/TextDebugPopup";
    [SerializeField]
    protected Text _text;

    private Action OnClose;
    private Action OnUpdate;
}
