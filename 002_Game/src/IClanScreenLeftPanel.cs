/*
 * Clan screen left panel that can refresh itself and exposes its popup button.
 */
using GameUI;

public interface IClanScreenLeftPanel
{
  void DoRefresh();

  ButtonForPopup Button { get; }
}
