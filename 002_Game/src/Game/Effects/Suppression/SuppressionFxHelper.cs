/*
 * Builds a suppression effect's resource path from an id, so "abc" gives
 * Generated/Effects/Suppression/abc_Suppression.
 */
using System;

namespace Game.Effects.Suppression
{
    public static class SuppressionFxHelper
    {
        private const string ResourcePathFormat = "Generated/Effects/Suppression/{0}_Suppression";
        
        public static string GetResourcePath(string id)
        {
            return String.Format(ResourcePathFormat, id);
        }
    }
}
