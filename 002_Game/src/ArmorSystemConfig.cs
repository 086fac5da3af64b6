/*
 * Asset holding the extra HP; Make builds an ArmorSystem from it.
 */
using Game.Resource;

public class ArmorSystemConfig : SystemConfig
{
    public float additionalHp = 0;

    public override IResource Make()
	{
		return new ArmorSystem(this);
    }
}
