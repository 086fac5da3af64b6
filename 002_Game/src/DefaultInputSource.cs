/// <summary>
/// Maps game button and axis codes to named entries of Unity's legacy Input Manager and reads them
/// directly through UnityEngine.Input. A code with no name in either table reads as not pressed, or
/// as zero, without reaching UnityEngine.Input. DoUpdate does nothing, because each query reads the
/// Input state at the moment it is made.
/// </summary>
public class DefaultInputSource : IInputSource
{
    /// <summary>
    /// Lookup from button code to Input Manager button name. BCode.FireAll uses the same name as
    /// ACode.FireAll, so one named input backs both a button and an axis query.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<BCode, string> DefaultBCodes
        = new System.Collections.Generic.Dictionary<BCode, string>
    {
        {BCode.Fire1, "Fire1"},
        {BCode.Fire2, "Fire2"},
        {BCode.Fire3, "Fire3"},
        {BCode.Fire4, "Fire4"},
        {BCode.FireAll, "FireAll"},
        {BCode.Menu, "Menu"},
        {BCode.Cancel, "Cancel"},
        {BCode.SelectNextLocked, "SelectNextLocked"}
    };

    private static readonly System.Collections.Generic.Dictionary<ACode, string> DefaultACodes
        = new System.Collections.Generic.Dictionary<ACode, string>
        {
            {ACode.Horizontal, "Horizontal"},
            {ACode.Vertical, "Vertical"},
            {ACode.FireAll, "FireAll"},
            {ACode.Ability, "Ability"},
            {ACode.LookX, "Look X"}
        };


    public void DoUpdate() { }

    public bool GetButton(BCode buttonCode)
    {
        // Unmapped codes never reach Input.GetButton and report false; the Down and Up variants
        // below guard the same way.
        if (DefaultBCodes.ContainsKey(buttonCode) == false)
        {
            return false;
        }
        return UnityEngine.Input.GetButton(DefaultBCodes[buttonCode]);
    }

    public bool GetButtonDown(BCode buttonCode)
    {
        if (DefaultBCodes.ContainsKey(buttonCode) == false)
        {
            return false;
        }
        return UnityEngine.Input.GetButtonDown(DefaultBCodes[buttonCode]);
    }

    public bool GetButtonUp(BCode buttonCode)
    {
        if (DefaultBCodes.ContainsKey(buttonCode) == false)
        {
            return false;
        }
        return UnityEngine.Input.GetButtonUp(DefaultBCodes[buttonCode]);
    }

    public float GetAxis(ACode axisCode)
    {
        if (DefaultACodes.ContainsKey(axisCode) == false)
        {
            return 0;
        }
        return UnityEngine.Input.GetAxis(DefaultACodes[axisCode]);
    }
}
