/*
 * Lets the player pick an image through the Android picker and shows it as a preview inside a form
 * field. The component subscribes to the static PickerEventListener events in Awake and
 * unsubscribes in OnDestroy. A loaded image stores its file path as the field's value, shows the
 * preview and remove button, and raises OnScreenshotLoaded. The browse button asks for storage
 * read permission first, and removal hides the preview and raises OnScreenshotRemoved.
 */
using System;
using Game.Localization;
using ImageVideoContactPicker;
using UnityEngine.UI;
using UnityEngine;

public class ImagePicker : BaseCustomInputField
{
    /// <summary>
    /// Both events start with an empty delegate, so raising them with no subscribers does not throw
    /// a null reference.
    /// </summary>
    public event Action<string> OnScreenshotLoaded = delegate { };
    public event Action OnScreenshotRemoved = delegate { };

    public Text ResultText;
    public RawImage ResultImage;
    public Text TooltipText;

    [SerializeField]
    private Button _browseButton;

    [SerializeField]
    private Button _removeScreenshotButton;

    private void Awake()
    {
        if (!IsPickerAllowed())
        {
            gameObject.SetActive(false);
        }

        ShowHideScreenshotImage(false);
        // The picker events are static, so they outlive this object; OnDestroy must remove these
        // same handlers.
        PickerEventListener.onImageLoad += OnScreenshotLoad;
        PickerEventListener.onError += OnScreenshotError;
        PickerEventListener.onCancel += OnScreenshotCancel;
    }

    private void OnDestroy()
    {
        PickerEventListener.onImageLoad -= OnScreenshotLoad;
        PickerEventListener.onError -= OnScreenshotError;
        PickerEventListener.onCancel -= OnScreenshotCancel;
    }

    public override void ShowError()
    {
        // Unlocks both buttons and hides the preview so the player can choose another image after
        // an error.
        LockUnlockSelector(false);
        ShowHideScreenshotImage(false);

        if (TooltipText != null)
        {
            TooltipText.enabled = true;
        }

        base.ShowError();
    }

    public override void SetText(string text)
    {
        ResultText.gameObject.SetActive(true);
        ResultText.text = text;
    }

    public override void SetValue(string value)
    {
        ResultText.text = value;
    }

    public override string GetValue()
    {
        return ResultText.text;
    }

    public override string GetText()
    {
        return ResultText.text;
    }

    public void OnBrowseScreenshotButtonClick()
    {
        // Without permission, the popup's callback only requests it and the method returns, so the
        // player must press browse again once permission is granted.
        if (!PermissionManager.HasPermission(PermissionManager.AndroidPermission.READ_EXTERNAL_STORAGE))
        {
            GameUI.ErrorPopup.Create(Localization.GetText("permission/screenshot"), () =>
            {
                PermissionManager.GrantPermission(PermissionManager.AndroidPermission.READ_EXTERNAL_STORAGE);
            }, string.Empty);
            return;
        }

        if (!IsPickerAllowed())
        {
            return;
        }

        ShowDefault();
        AndroidPicker.BrowseImage(false, 1, 1);
    }

    public void LockUnlockSelector(bool lockSelector)
    {
        _removeScreenshotButton.interactable = !lockSelector;
        _browseButton.interactable = !lockSelector;
    }

    public void OnRemoveButtonClicked()
    {
        ShowHideScreenshotImage(false);
        // The stored path in ResultText is not cleared here, so GetValue still returns the removed
        // image's path.
        OnScreenshotRemoved();
    }

    private void ShowHideScreenshotImage(bool show)
    {
        ResultImage.gameObject.SetActive(show);
        _removeScreenshotButton.gameObject.SetActive(show);

        if (TooltipText != null)
        {
            TooltipText.enabled = !show;
        }
    }

    private void OnScreenshotLoad(string imgPath, Texture2D tex)
    {
        SetValue(imgPath);
        ShowHideScreenshotImage(true);

        var fitter = ResultImage.GetComponent<AspectRatioFitter>();
        if (fitter != null)
        {
            fitter.aspectMode = AspectRatioFitter.AspectMode.WidthControlsHeight;
            fitter.aspectRatio = 1.0f;
            // The ratio is width over height. For example, 1920x1080 gives about 1.78 and width
            // drives height, while 1080x1920 gives 0.5625 and height drives width.
            fitter.aspectRatio = (float)tex.width / tex.height;

            if (tex.width >= tex.height)
            {
                fitter.aspectMode = AspectRatioFitter.AspectMode.WidthControlsHeight;
            }
            else
            {
                fitter.aspectMode = AspectRatioFitter.AspectMode.HeightControlsWidth;
            }
        }

        ResultImage.texture = tex;

        if (tex != null)
        {
            OnScreenshotLoaded(imgPath);
        }
    }

    private void OnScreenshotError(string errorMsg)
    {
    }

    private void OnScreenshotCancel()
    {
    }

    private bool IsPickerAllowed()
    {
        return true;
    }
}
