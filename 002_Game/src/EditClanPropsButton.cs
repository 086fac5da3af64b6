/*
 * Shows or hides a clan edit button by the current player's clan role, and opens the matching edit
 * popup when clicked. It subscribes to clan updates in Awake and unsubscribes in OnDestroy, so it
 * re-checks visibility each time the player's clan changes. The name and tag need the owner role,
 * while the slogan needs any role ranked above recruit.
 */
using Game.Core;
using UnityEngine;

public class EditClanPropsButton : MonoBehaviour
{
    [SerializeField] EditTarget _editTarget;
    [SerializeField] bool _hideObjectWhenNoRights = true;

    public enum EditTarget
    {
        ClanNameTag,
        ClanSlogan
    }

    protected virtual void Awake()
    {
        MenuContext.ClanController.OnMyClanUpdated += OnMyClanUpdated;
        Init();
    }

    void Init()
    {
        // For a player in no clan the object's active state is left as it was.
        if (!MenuContext.ClanController.IsClanMember)
            return;

        if(_hideObjectWhenNoRights)
        {
            if (_editTarget == EditTarget.ClanNameTag)
                gameObject.SetActive(CheckRights());
            else if (_editTarget == EditTarget.ClanSlogan)
                gameObject.SetActive(CheckRights());
        }
    }

    void OnMyClanUpdated(bool ismember, bool redraw)
    {
        Init();
    }

    void OnDestroy()
    {
        // Guards against the controller already being gone during teardown.
        if (MenuContext.ClanController != null)
            MenuContext.ClanController.OnMyClanUpdated -= OnMyClanUpdated;
    }

    /// <summary>
    /// The slogan check compares roles numerically, so it relies on ClanRole values rising with
    /// rank.
    /// </summary>
    bool CheckRights()
    {
        if (_editTarget == EditTarget.ClanNameTag)
            return MenuContext.ClanController.MyClanInstance.MyRole == ClanRole.Owner;
        else if (_editTarget == EditTarget.ClanSlogan)
            return MenuContext.ClanController.MyClanInstance.MyRole > ClanRole.Recruit;
        return false;
    }

    public void OnEditClick()
    {
        // Checked again on click because with _hideObjectWhenNoRights off the button stays visible
        // even without rights.
        if (!CheckRights())
            return;

        switch (_editTarget)
        {
            case EditTarget.ClanNameTag:
                GameUI.CreateClanPopup.Create();
                break;
            case EditTarget.ClanSlogan:
                GameUI.EditClanSloganPopup.Create();
                break;
        }
    }
}
