namespace Game.Offers
{
	/// <summary>
	/// A price in real money: a store product named by its SKU, available once the store has the
	/// product.
	/// </summary>
	public class Real : IOfferPrice
	{
		private readonly string _sku;
		private readonly MoneyController.Product _product;

		public Real(string sku, MoneyController.Product product)
		{
			_sku = sku;
			_product = product;
		}

		public string Sku
		{
			get { return _sku; }
		}

		public MoneyController.Product Product
		{
			get { return _product; }
		}

		public bool IsAvailable
		{
			get { return _product != null; }
		}
	}
}
