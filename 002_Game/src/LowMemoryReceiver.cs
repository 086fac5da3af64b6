/*
 * On a resource release request, notifies OnResourceReleaseRequest subscribers first, then forces
 * the resource release service to unload.
 */
using System;
using Scripts.Utils;
using UnityEngine;
using Game.Core;

public class LowMemoryReceiver : MonoBehaviour
{
    public event Action OnResourceReleaseRequest;

    public void ResourceReleaseRequest(string command)
    {
        OnResourceReleaseRequest.SafeInvoke();
        ApplicationContext.ResourceReleaseService.ForceUnload();
    }
}
