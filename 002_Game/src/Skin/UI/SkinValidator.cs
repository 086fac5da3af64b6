/*
 * Decides whether a skin can be offered for a mech. A skin not sold in the shop passes only if the
 * mech is wearing it or has acquired it. Any passing skin must also have a resource registered
 * under the full id built from the mech type and skin id.
 */
using BattleMechs.Client.Message;
using Game.Resource;
using Game.Skin;

namespace Skin.UI
{
    public sealed class SkinValidator
    {
        public bool IsSkinValid(SkinTypeMessage skin, MechFullInfo mech)
        {
            if (!skin.inShop && ((mech.SkinId != AbstractFullInfo.FullSkinId(mech.TypeId, skin.id)) && (mech.AcquiredSkins == null || mech.AcquiredSkins.Find((string s) => s.Equals(skin.id)) == null)))
            {
                return false;
            }

            int prefabObjectIndex = ResourceProvider<ISkin>.instance.GetIndex(AbstractFullInfo.FullSkinId(mech.TypeId, skin.id));

            if (prefabObjectIndex == -1)
            {
                return false;
            }

            return true;
        }
    }
}
