/*
 * Holds capture zones and resolves spawn transforms by name, preset index and point index.
 */
using UnityEngine;

public interface ICaptureZonesDependent
{
  CaptureZone[] captureZones { get; set; }

  Transform GetSpawnPoint(string pointName, int presetIndex, int pointIndex);
}
