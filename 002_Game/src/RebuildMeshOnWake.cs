/*
 * On Awake, walks this object's transform and all its descendants depth-first, calling Verify on
 * each pb_Object component found, parent before children.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class RebuildMeshOnWake : MonoBehaviour
{
    private void Awake()
    {
        ReconstructMeshRecursive(base.transform);
    }

    private void ReconstructMeshRecursive(Transform t)
    {
        if (t.GetComponent<pb_Object>())
            t.GetComponent<pb_Object>().Verify();

        foreach (Transform t2 in t)
        {
            ReconstructMeshRecursive(t2);
        }
    }
}
