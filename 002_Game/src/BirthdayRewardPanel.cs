/*
 * Reward block of the birthday popup. It is hidden on Awake and shown by Set, which shows each
 * currency's icon and value only when its amount string is non-empty. The spacing object follows
 * silver, so gold "50" with silver "" shows gold alone with no spacing.
 */
using UnityEngine;
using UnityEngine.UI;

public class BirthdayRewardPanel : MonoBehaviour {
    [SerializeField]
    private Text _rewardLabel;
    [SerializeField]
    private Text _silverValue;
    [SerializeField]
    private Text _goldValue;
    [SerializeField]
    private Image _silverIcon;
    [SerializeField]
    private Image _goldIcon;
    [SerializeField]
    private GameObject _spacing;

    private void Awake() {
        gameObject.SetActive(false);
    }

    public void Set(string rewardLabel, string gold, string silver) {
        gameObject.SetActive(true);

        var showGold = !string.IsNullOrEmpty(gold);
        _goldIcon.gameObject.SetActive(showGold);
        _goldValue.gameObject.SetActive(showGold);
        _goldValue.text = gold;

        var showSilver = !string.IsNullOrEmpty(silver);
        _silverIcon.gameObject.SetActive(showSilver);
        _silverValue.gameObject.SetActive(showSilver);
        _silverValue.text = silver;
        _spacing.SetActive(showSilver);

        _rewardLabel.text = rewardLabel;
    }
}
