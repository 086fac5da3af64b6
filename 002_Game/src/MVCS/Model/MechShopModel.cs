/*
 * Holds the mech shop screen state: the current mode, the mech on show, and a separate list
 * position for each of the depot and shop modes, so switching modes brings back each mode's
 * position.
 */
using MVCS.Services;

namespace MVCS.Model
{
  public class MechShopModel
  {
    private int _depotIndex;
    private int _shopIndex;
    private MechShopMode _currentMode = MechShopMode.Undefined;

    public MechShopMode CurrentMode
    {
      get { return _currentMode; }
      set { _currentMode = value; }
    }

    public MechFullInfo CurrentMech { get; set; }

    /// <summary>
    /// Reads and writes the position of the current mode; in Undefined it reads as 0 and writes are
    /// dropped.
    /// </summary>
    public int CurrentIndex
    {
      get
      {
        switch (CurrentMode)
        {
          case MechShopMode.Depot:
            return _depotIndex;
          case MechShopMode.Shop:
            return _shopIndex;
        }

        return 0;
      }
      set
      {
        switch (CurrentMode)
        {
          case MechShopMode.Depot:
            _depotIndex = value;
            break;
          case MechShopMode.Shop:
            _shopIndex = value;
            break;
          case MechShopMode.Undefined:
            return;
        }
      }
    }

    /// <summary>
    /// Returns to Undefined with no mech and both positions at 0.
    /// </summary>
    public void Reset()
    {
      CurrentMode = MechShopMode.Undefined;
      CurrentMech = null;
      _depotIndex = 0;
      _shopIndex = 0;
    }
  }
}
