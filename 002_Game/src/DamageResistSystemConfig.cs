/*
 * Asset for flat damage resistance; Make builds a DamageResistSystem from these values.
 */
using Game.Resource;

public class DamageResistSystemConfig : SystemConfig
{
    public float discardDamageAmount = 0;

    public override IResource Make()
    {
        return new DamageResistSystem(this);
    }
}
