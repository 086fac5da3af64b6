/*
 * Builds and refreshes item GameObjects by index; DataSetChanged reports an integer when the data
 * changes.
 */
using System;
using UnityEngine;

namespace Solvovel.App.Components.Links.DataGroup
{
    public interface IDynamicDataGroup
    {
        event Action<int> DataSetChanged;
        GameObject CreateItem(int index);
        void UpdateItem(GameObject item, int index);
    }
}
