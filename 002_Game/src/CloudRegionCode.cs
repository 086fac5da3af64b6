public enum CloudRegionCode
{
    eu, // europe
    us, // united states (north america)
    asia, // asia, includes japan (but see jp below!)
    jp, // japan only
    /// <summary>
    /// none is last with value 4; adding regions above it renumbers it.
    /// </summary>
    none
}
