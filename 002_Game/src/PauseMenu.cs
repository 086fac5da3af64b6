/*
 * Pause panel with three buttons: spawn hides this panel and opens the spawn view, leave loads the
 * configured scene through the injected LevelController, and close just hides the panel. The
 * buttons are held as MonoBehaviours and cast to IActionEventProvider, so each assigned component
 * must implement that interface. Whenever the panel is enabled, the spawn view is reset to hidden.
 */
using Game.Common;
using Game.Core;
using Game.Level;
using Game.UI;
using UnityEngine;

public class PauseMenu : Resolver
{
    [WRInject] public LevelController levelController;

    [SerializeField] private MonoBehaviour  _spawnButtonComponent = null;
    [SerializeField] private MonoBehaviour  _leaveButtonComponent = null;
    [SerializeField] private MonoBehaviour  _closeButtonComponent = null;
    [SerializeField] private GameObject     _spawnView = null;
    [SerializeField] private string         _leaveSceneName = null;
    [SerializeField] private int            _leaveSceneIndex = 0;

    private void Start()
    {
        (_spawnButtonComponent as IActionEventProvider).ActionEvent += OnSpawnAction;
        (_leaveButtonComponent as IActionEventProvider).ActionEvent += OnLeaveAction;
        (_closeButtonComponent as IActionEventProvider).ActionEvent += OnCloseAction;
    }

    private void OnEnable()
    {
        _spawnView.SetActive(false);
    }

    private void OnDestroy()
    {
        // These null checks skip buttons that are already gone; Unity's null comparison is also
        // true for destroyed objects.
        if (_spawnButtonComponent != null)
        {
            (_spawnButtonComponent as IActionEventProvider).ActionEvent -= OnSpawnAction;
        }
        if (_leaveButtonComponent != null)
        {
            (_leaveButtonComponent as IActionEventProvider).ActionEvent -= OnLeaveAction;
        }
        if (_closeButtonComponent != null)
        {
            (_closeButtonComponent as IActionEventProvider).ActionEvent -= OnCloseAction;
        }
    }

    private void OnSpawnAction(IActionEventProvider sender)
    {
        gameObject.SetActive(false);
        _spawnView.SetActive(true);
    }

    private void OnLeaveAction(IActionEventProvider sender)
    {
        levelController.LoadScene(_leaveSceneName, _leaveSceneIndex, null);
    }

    private void OnCloseAction(IActionEventProvider sender)
    {
        gameObject.SetActive(false);
    }
}
