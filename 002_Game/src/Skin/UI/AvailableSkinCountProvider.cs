/*
 * Counts the skins of a mech's type that the mech can use. It skips the entry with id DEFAULT and
 * any skin SkinValidator rejects, and a type with an empty skin list gives zero.
 */
using BattleMechs.Client.Message;

namespace Skin.UI
{
    public sealed class AvailableSkinCountProvider
    {
        private readonly SkinValidator _skinValidator = new SkinValidator();
        
        
        public int GetAvailableSkins(MechFullInfo mech)
        {
            var skins = SkinAdapter.GetSkins(mech.TypeId);
            int availableCount = 0;
            
            foreach (SkinTypeMessage skin in skins)
            {
                if (skin.id == "DEFAULT")
                {
                    continue;
                }
                
                if (!_skinValidator.IsSkinValid(skin, mech))
                {
                    continue;
                }

                availableCount++;
            }

            return availableCount;
        }
    }
}
