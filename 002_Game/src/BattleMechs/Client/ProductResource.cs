/*
 * Wraps the "product" resource with one call that fetches the product list through the base DoGet
 * and returns its Holder.
 */
using System;
using BattleMechs.Client.Message;
using Game.Core;

namespace BattleMechs.Client
{
    public class ProductResource : AbstractResource
    {
        public ProductResource() : base("product")
        {
        }

        public Holder GetProductList(Action<ProductListMessage> onSuccess, ErrorCallback onFailure)
        {
            return DoGet("list", onSuccess, onFailure);
        }
    }
}
