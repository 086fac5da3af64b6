/*
 * Starts and stops connection drop detection and reports each drop through an event.
 */
using System;

public interface IPhotonConnectionDropDetection
{
  event Action OnConnectionDropDetected;

  void StartDropDetection();

  void StopDropDetection();
}
