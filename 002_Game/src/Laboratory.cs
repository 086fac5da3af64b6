/// <summary>
/// Whether the laboratory's button (and the top line's research points) is shown and usable: the
/// server's custom params hide it or set the level it opens at.
/// </summary>
public static class Laboratory
{
    public static bool LaboratoryButtonAccessible
    {
        get { return (Player.serverCustomParamsData != null) ? (Player.level >= Player.serverCustomParamsData.laboratoryAvailableSince) : false; }
    }

    public static bool LaboratoryButtonVisible
    {
        get { return (Player.serverCustomParamsData != null) ? !Player.serverCustomParamsData.notShowLabButton : false; }
    }
}
