/*
 * Energy pool contract with current and max energy, an enabled flag, and an event carrying a bool
 * and its sender.
 */
using System;

public interface IActorEnergy
{
  float maxEnergy { get; set; }

  float energy { get; set; }

  bool isEnabled { get; set; }

  event Action<bool, IActorEnergy> enablingEvent;
}
