/*
 * Chooses the birthday social network from the UI language: "ru" maps to Vk, "ja" to Lobi, and
 * every other language to Facebook. The URL comes from server custom params when they exist,
 * otherwise from the built-in fallback constants. The display name is one localized string shared
 * by all networks.
 */
using BattleMechs.Client.Message;
using System;
using Game.Localization;

public class BirthdaySocialNetworkData {

    public string SocialNetworkName { get; private set; }
    public BirthdaySocialNetwork SocialNetwork { get; private set; }
    public string SocialNetworkUrl { get; private set; }

    private const String FallbackLobiUrl = "https://web.lobi.co/game/example_game/group/example_group";
    private const String FallbackVkUrl = "https://vk.com/example_page";
    private const String FallbackFbUrl = "https://www.facebook.com/example.page";

    public BirthdaySocialNetworkData() {
        SocialNetworkName = Localization.GetText("special/button_network");
        CustomParamsMessage data = Player.serverCustomParamsData;
        // Only a missing params object selects the fallback URL; an empty URL field inside the
        // params is used as it is.
        bool hasData = data != null;

        switch (Localization.language) {
        case "ru":
            SocialNetwork = BirthdaySocialNetwork.Vk;
            SocialNetworkUrl = hasData ? data.birthdayEventSocialVk : FallbackVkUrl;
            break;
        case "ja":
            SocialNetwork = BirthdaySocialNetwork.Lobi;
            SocialNetworkUrl = hasData ? data.birthdayEventSocialLobi : FallbackLobiUrl;
            break;
        default:
            SocialNetwork = BirthdaySocialNetwork.Facebook;
            SocialNetworkUrl = hasData ? data.birthdayEventSocialFb : FallbackFbUrl;
            break;
        }
    }
}
