/*
 * Tutorial victory screen: it starts hidden, StandartShow reveals it, and its button loads a scene
 * through the injected LevelController with an empty name and index 0.
 */
using Game.Core;
using Game.Level;
using Game.Localization;
using UnityEngine;
using UnityEngine.UI;

public class TutorialVictory : Resolver
{
    private const string _leaveSceneName = "";
    private const int _leaveSceneIndex = 0;

    [WRInject] public LevelController levelController;

    [SerializeField] private Button _button = null;
    [SerializeField] private Text   _text = null;

    private void Start()
    {
        _button.onClick.AddListener(OnLeaveAction);
        _text.text = Localization.GetText("TutorVictory");
        // Deactivated after the listener is wired, so the button already works when the screen is
        // shown later.
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        _button.onClick.RemoveListener(OnLeaveAction);
    }

    public void StandartShow()
    {
        gameObject.SetActive(true);
    }

    private void OnLeaveAction()
    {
        levelController.LoadScene(string.Empty, 0, null);
    }
}
