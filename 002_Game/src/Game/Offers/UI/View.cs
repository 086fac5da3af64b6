/*
 * Generic base for MonoBehaviour views bound to a model object, turning Unity enable and disable
 * into OnShow and OnHide calls. Subclasses put setup in Startup and teardown in Cleanup, read
 * _model in OnShow, and can check ModelChanged to tell a new model from a re-show of the same one.
 */
using UnityEngine;

namespace Game.Offers.UI
{
[DisallowMultipleComponent]
public abstract class View<M> : MonoBehaviour where M : class
{
    public bool Active
    {
        get { return gameObject.activeSelf; }
    }
    
    public bool Visible
    {
        get { return gameObject.activeInHierarchy; }
    }

    /// <summary>
    /// Only a different reference counts as a change. When the view is active in the hierarchy and
    /// initialized, the old model is hidden before the swap and the new one shown after; otherwise
    /// the swap waits for the next OnEnable, with ModelChanged still true.
    /// </summary>
    public void SetModel(M mode)
    {
        if (_model != mode)
        {
            if (Visible && _initialized)
            {
                HideModel();
            }

            _model = mode;
            _modelChanged = true;

            if (Visible && _initialized)
            {
                ShowModel();
            }
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }

    #region -------------------- Unity Callbacks ---------------------------

    protected virtual void Startup(){}
    protected virtual void Cleanup(){}

    private void Awake()
    {
        Startup();
        // Set after Startup, so a SetModel call made during Startup does not trigger OnShow or
        // OnHide.
        _initialized = true;
    }

    private void OnEnable()
    {
        ShowModel();
    }

    private void OnDisable()
    {
        HideModel();
    }

    private void OnDestroy()
    {
        Cleanup();
    }

    #endregion

    #region -------------------- Events ---------------------------
    
    protected virtual void OnShow(){}
    protected virtual void OnHide(){}

    protected bool ModelChanged
    {
        get
        {
            return _modelChanged; 
        }
    }
    #endregion

    #region -------------------- Helper ---------------------------
    private void ShowModel()
    {
        OnShow();
        // Cleared after OnShow, so ModelChanged is true only during the first show after a new
        // model.
        _modelChanged = false;
    }

    private void HideModel()
    {
        OnHide();
    }
    #endregion

    #region -------------------- Variables ---------------------------

    protected M _model;
    
    private bool _initialized = false;
    private bool _modelChanged = true;
    
    #endregion
}
}
