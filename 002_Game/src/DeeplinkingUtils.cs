/*
 * Parses an attribution deep link and shows a target screen for it. ParseAttributionLink registers
 * the link with CommonResource, keeps only whitelisted query parameters, stores the campaign value
 * in static state and sets HasReattributionCampaign from it. HandleCampaignName then shows
 * TargetScreen at once if the player is loaded; otherwise the flag stays set. ShowTargetScreen
 * clears the flag before showing.
 */
using UnityEngine;
using BattleMechsClient;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System;
using static BattleMechs.Client.RestApiClient;

public static class DeeplinkingUtils
{
    private const string CampaignKey = "campaign";
    private const string TestCampaignName = "DEFAULT123";

    private static string _campaignName;

    public static GameUI.ScreensManager.Screens TargetScreen { get; private set; }
    public static bool HasReattributionCampaign { get; set; } = false;

    /// <summary>
    /// Only these query keys are kept; ParseQueryString stores "c" under the "campaign" key when it
    /// carries a value.
    /// </summary>
    private static List<string> _attachPropertiesWhiteList = new List<string> {"campaign", "c"};
    static Dictionary<string, int> dua;

    /// <summary>
    /// Разбирает атрибутивную ссылку
    /// </summary>
    /// <param name="link">Ссылка для разбора</param>
    public static Dictionary<string, object> ParseAttributionLink(string link)
    {
        CommonResource.RegisterAdvertisingLink(link);

        // Uri.Query keeps its leading '?', which ParseQueryString strips; a relative or malformed
        // link makes the Uri constructor throw UriFormatException.
        Dictionary<string, object> attributes = ParseQueryString(new Uri(link).Query);
        if (attributes.ContainsKey(CampaignKey))
        {
            // If the new link has no campaign key, the name from an earlier link is kept, so the
            // flag below can stay true.
            _campaignName = attributes[CampaignKey] as string;
        }
        HasReattributionCampaign = !string.IsNullOrEmpty(_campaignName);
        HandleCampaignName();
        return attributes;
    }

    private static Dictionary<string, object> ParseQueryString(string query)
    {
        if (query.Contains("?"))
        {
            // Drops everything up to and including the first '?', so "?campaign=abc&x=1" becomes
            // "campaign=abc&x=1".
            query = query.Substring(query.IndexOf('?') + 1);
        }
        Dictionary<string, object> attributes = new Dictionary<string, object>();
        string[] pairs = Regex.Split(query, "&");
        foreach (string pair in pairs)
        {
            // Only the first two parts are used: "campaign=a=b" yields the value "a".
            string[] keyValue = Regex.Split(pair, "=");
            if(!_attachPropertiesWhiteList.Contains(keyValue[0]))
            {
                continue;
            }
            if(keyValue.Length > 1)
            {
                // Dictionary.Add throws ArgumentException when a key repeats, for example
                // "c=x&campaign=y", since both map to "campaign".
                var associationKey = keyValue[0].Equals("c") ? CampaignKey : keyValue[0];
                string value = keyValue[1];
                attributes.Add(associationKey, value);
            }
            else
            {
                // A bare key with no '=' keeps its own name, so a lone "c" is not mapped to
                // "campaign" and sets no campaign name.
                attributes.Add(keyValue[0], string.Empty);
            }
        }
        return attributes;
    }

    public static void HandleCampaignName()
    {
        switch (_campaignName)
        {
            case TestCampaignName:
                {
                    break;
                }
        }

        // Before the player is loaded, HasReattributionCampaign stays true and nothing is shown
        // here.
        if (Player.isLoaded)
        {
            ShowTargetScreen();
        }
    }

    public static void ShowTargetScreen()
    {
        HasReattributionCampaign = false;
        GameUI.UIScreen.Show(TargetScreen);
    }
}
