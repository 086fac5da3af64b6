/*
 * Shows a popup from its prefab announcing the clan's new minimum joining rating, displaying the
 * given string as it is.
 */
using GameUI;
using UnityEngine;
using UnityEngine.UI;

public class MinRatingChangedPopup : Window
{
    private const string PrefabPath = "UI/Popups/MinRatingToJoinClanChanged";

    [SerializeField] private Text _newMinRatingText;

    public static void Create(string minRating)
    {
        var popup = UIUtils.InstantinateElement(PrefabPath).GetComponent<MinRatingChangedPopup>();
        popup._newMinRatingText.text = minRating;
    }
}
