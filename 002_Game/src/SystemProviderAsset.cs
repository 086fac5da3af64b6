/*
 * Resource provider asset that pairs ISystem with SystemConfig assets.
 */
using Game.Resource;

public class SystemProviderAsset : ResourceProviderAsset<ISystem, SystemConfig>
{
}
