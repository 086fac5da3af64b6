/*
 * Push service whose init, token fetch and notification check do nothing, so registering only
 * opens the settings popup, whatever the manual flag says.
 */
using UnityEngine;

public class EditorPushService : AbstractPushService
{
    private const string PushTextSettingsTag = "special/push_text_settings";
    private const string PushSettingsTag = "special/push_settings";

    public EditorPushService()
    {
    }

    protected override void Init()
    {
    }

    public override void Register(bool manual)
    {
        GameUI.OpenSettingsPopup.Create();
    }

    protected override void FetchToken()
    {
    }

    protected override void CheckNotifications()
    {
    }
}
