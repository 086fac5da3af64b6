/*
 * Service that forwards each Unity log message to Crashlytics while it is active. Begin and End
 * check _enabled, so repeated calls neither subscribe twice nor unsubscribe twice.
 */
using UnityEngine;
using System;
using Fabric.Crashlytics;
using Game.Core;

public class LogHandler : Service
{
    private bool _enabled = false;

    public override void Begin()
    {
        if (!_enabled)
        {
            Application.logMessageReceived += HandleLog;
            _enabled = true;
        }
    }

    public override void End()
    {
        if (_enabled)
        {
            Application.logMessageReceived -= HandleLog;
            _enabled = false;
        }
    }

    private void HandleLog(string message, String stackTrace, LogType type)
    {
        // Only the message text is forwarded; the stack trace and log type are ignored.
        Crashlytics.Log(message);
    }
}
