using System;
using System.Collections.Generic;
using BattleMechs.Client.Message;
using BattleMechs.Client;
using Game.Core;
using UnityEngine;

namespace Game
{
	/// <summary>
	/// The store products the server sells for real money, and their purchase. No app store is
	/// joined to this client, so billing is never supported and a purchase is never paid.
	/// </summary>
	public class MoneyController : Service
	{
		public static MoneyController instance;

		/// <summary>
		/// Raised only for a purchase the store has paid and the server has verified.
		/// </summary>
		public event Action<Product, VerifyPurchaseResponse> onProductBoughtSuccess;
		public event Action onProductsUpdated;

		private readonly List<Product> _products = new List<Product>();
		private Holder _holder;

		public enum ProductType
		{
			UNDEFINED,
			GOLD,
			PREMIUM,
			CLANMATE_GOLD,
			CLANMATE_PREMIUM,
			STARTER_PACK,
			SILVER,
			FAKE,
			OFFER,
			INFLUENCE,
			PROMO,
			PUMPKIN,
			SNOWFLAKE,
			CLANMATE_SNOWFLAKE,
			LUNAR_COIN,
			CLANMATE_LUNAR_COIN,
			JULY4_TOKEN,
			CLANMATE_JULY4_TOKEN,
			GACHA_TOKEN,
			CLANMATE_GACHA_TOKEN,
			SHARDS,
			ROYALE_TOKEN,
			BUFFS,
			MODULE_CHARGE
		}

		/// <summary>
		/// A store product: its SKU, what it gives and its price in the player's money.
		/// </summary>
		public class Product
		{
			public string Sku;
			public ProductType Type;
			public int Amount;
			public string LocalizedPrice;
			public float Price;

			/// <summary>
			/// An unknown product type reads as UNDEFINED.
			/// </summary>
			public Product(ProductMessage message)
			{
				Sku = message.sku;
				Amount = message.amount;
				LocalizedPrice = message.priceText;
				Price = (float) message.price;
				if (string.IsNullOrEmpty(message.productType) || !Enum.TryParse(message.productType, false, out Type))
				{
					Type = ProductType.UNDEFINED;
				}
			}
		}

		public override void Begin()
		{
			instance = this;
			Player.playerLoadedEvent += FetchProducts;
		}

		public override void End()
		{
			Player.playerLoadedEvent -= FetchProducts;
			Holder.SafeRelease(ref _holder);
			if (instance == this)
			{
				instance = null;
			}
		}

		/// <summary>
		/// Asks the server for the store's products (product/list) once the player is loaded; a
		/// failed fetch keeps the products known.
		/// </summary>
		public void FetchProducts()
		{
			Holder.SafeRelease(ref _holder);
			_holder = RestApiClient.ProductResource.GetProductList(Apply,
				(status, code, message) => Debug.LogWarning("[MoneyController] products not fetched: " + code));
		}

		/// <summary>
		/// Replaces the products with the server's list.
		/// </summary>
		public void Apply(ProductListMessage message)
		{
			_products.Clear();
			if (message.products != null)
			{
				foreach (var product in message.products)
				{
					_products.Add(new Product(product));
				}
			}
			if (onProductsUpdated != null)
			{
				onProductsUpdated.Invoke();
			}
		}

		/// <summary>
		/// False: there is no app store to pay through.
		/// </summary>
		public bool IsSupported()
		{
			return false;
		}

		/// <summary>
		/// Hands the product to the app store. Without a supported store it stays unpaid: nothing
		/// is bought and onProductBoughtSuccess is not raised.
		/// </summary>
		public void PurchaseProduct(Product product, string payload, string source)
		{
			if (product == null || !IsSupported())
			{
				Debug.LogWarningFormat("[MoneyController] {0} ({1}) not bought from {2}: billing is not supported",
					product != null ? product.Sku : "no product", payload, source);
			}
		}

		/// <summary>
		/// As above, with the payload that names who gets the product and where it was bought.
		/// </summary>
		public void PurchaseProduct(Product product, PurchasePayload payload)
		{
			PurchaseProduct(product, payload.ToString(), payload.Source);
		}

		/// <summary>
		/// Null when there is no controller or no product with that SKU.
		/// </summary>
		public static Product ProductBySku(string sku)
		{
			return instance == null ? null : instance._products.Find(x => x.Sku == sku);
		}

		/// <summary>
		/// The products in the order of the SKUs; unknown SKUs are skipped.
		/// </summary>
		public static List<Product> GetProductsBySku(List<string> skus)
		{
			var products = new List<Product>();
			foreach (var sku in skus)
			{
				var product = ProductBySku(sku);
				if (product != null)
				{
					products.Add(product);
				}
			}
			return products;
		}

		/// <summary>
		/// The products of a type named as the server names it, e.g. "INFLUENCE".
		/// </summary>
		public static List<Product> ProductsByType(string type)
		{
			if (instance == null)
			{
				return new List<Product>();
			}
			return instance._products.FindAll(x => x.Type.ToString() == type);
		}
	}
}
