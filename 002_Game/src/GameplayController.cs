/*
 * Scene component that, on Awake, instantiates the configured camera and weapon control prefabs
 * and leaves only the first pair active. One frame later it loads the common UI resource, and the
 * tutorial resource when the player needs the tutorial. TrySwitchControls deactivates the current
 * pair and activates the pair at the given index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CameraAndWeaponControl
{
    public GameObject cameraControl;
    public GameObject weaponControl;
}

public class GameplayController : MonoBehaviour
{
    public string commonUISceneName;
    public string tutorialScene = "UI/Tutorial";

    [HideInInspector]
    public List<WeaponDescription> Weapons = new List<WeaponDescription>();
    [HideInInspector]
    public MechDescription MechDescription;

    public CameraAndWeaponControl[] cameraAndWeaponControls;

    private int _currentControlIndex = 0;

    private void Awake()
    {
        InitControls();
    }

    private void InitControls()
    {
        var n = cameraAndWeaponControls.Length;
        if (0 < n)
        {
            for (var i = n - 1; 0 <= i; --i)
            {
                var item = cameraAndWeaponControls[i];
                if (item.cameraControl != null)
                {
                    // The array entry now holds the scene instance instead of the prefab, and that
                    // instance is what TrySwitchControls toggles.
                    item.cameraControl = (GameObject) Instantiate(item.cameraControl);
                    // Pair 0 stays active to match _currentControlIndex, which starts at 0.
                    if (i != 0)
                    {
                        item.cameraControl.SetActive(false);
                    }
                }
                if (item.weaponControl != null)
                {
                    item.weaponControl = (GameObject) Instantiate(item.weaponControl);
                    if (i != 0)
                    {
                        item.weaponControl.SetActive(false);
                    }
                }
            }
        }
    }

    private void TrySwitchControls(int index)
    {
        // Asking for the current index, or for an index at or past the array length, does nothing;
        // null parts of a pair are skipped.
        if( _currentControlIndex != index && index < cameraAndWeaponControls.Length )
        {
            var current = cameraAndWeaponControls[_currentControlIndex];
            if (current.cameraControl != null) { current.cameraControl.SetActive(false); }
            if (current.weaponControl != null) { current.weaponControl.SetActive(false); }

            _currentControlIndex = index;

            var next = cameraAndWeaponControls[index];
            if (next.cameraControl != null) { next.cameraControl.SetActive(true); }
            if (next.weaponControl != null) { next.weaponControl.SetActive(true); }
        }
    }

    IEnumerator Start()
    {
        // Waits until the end of the first frame before loading the UI resources.
        yield return new WaitForEndOfFrame();

        if (!string.IsNullOrEmpty(commonUISceneName))
        {
            var cUI = Resources.Load(commonUISceneName);
            Instantiate(cUI);
        }

        if (tutorialScene != null && Player.isTutorialNeeded)
        {
            Instantiate(Resources.Load(tutorialScene));
        }
    }
}
