/*
 * Getter and setter pair for a view's 3D capture setup.
 */
using GameUI;

public interface ICapture3DView
{
  CaptureSetup Get3DCaptureSetup();

  void Set3DCaptureSetup(CaptureSetup original);
}
