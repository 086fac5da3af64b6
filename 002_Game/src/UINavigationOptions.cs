using UnityEngine;

/// <summary>
/// The battle UI's navigation settings that InputBroker makes for the match (its NavOptions); no
/// code of the game reads a setting of it yet, so it holds none.
/// </summary>
public class UINavigationOptions : ScriptableObject
{
}
