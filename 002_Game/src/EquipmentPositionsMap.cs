/*
 * Equipment mount positions as combinable bit flags, where None (zero) means no position.
 */
using System;

[Flags]
public enum EquipmentPositionsMap
{
    None = 0,
    Left = 1 << 0,
    Right = 1 << 2,
    Mid = 1 << 3,
    Bottom = 1 << 4,
    Top = 1 << 5
}
