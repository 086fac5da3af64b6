/*
 * Loads a bank configuration asset from Resources and keeps it in the static Instance, which
 * Create sets and Dispose unloads and clears. The asset holds per-currency entries, each listing
 * purchasable products with a SKU and an icon. Lookups scan these lists in order and return the
 * first match, or null when nothing matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Definitions
{
	public class BankDefenition : ScriptableObject, IDisposable
	{
		[SerializeField] private List<BankCurrencyDefenition> _bankDefs;

		public static BankDefenition Instance { get; private set; }

		/// <summary>
		/// Instance stays null if no asset exists at that Resources path.
		/// </summary>
		public static BankDefenition Create()
		{
			return Instance = Resources.Load<BankDefenition>("Definitions/BankDefenition");
		}

		public BankCurrencyDefenition GetConfig(Price.CurrencyType currency)
		{
			foreach (var bank in _bankDefs)
			{
				if (bank.CurrencyId == currency.TypeId)
					return bank;
			}

			return null;
		}

		/// <summary>
		/// Unlike GetConfig, this keeps scanning later entries with the same currency id when an
		/// earlier one lacks the SKU.
		/// </summary>
		public Texture GetIconFor(string productSku, Price.CurrencyType currencyType)
		{
			foreach (var bank in _bankDefs)
			{
				if (bank.CurrencyId == currencyType.TypeId)
				{
					foreach (var iap in bank.Iaps)
					{
						if (iap.Sku == productSku)
						{
							return iap.Icon;
						}	
					}
				}
			}
			
			return null;
		}

		public void Dispose()
		{
			Resources.UnloadAsset (Instance);
			Instance = null;
		}
	}

	[Serializable]
	public class BankCurrencyDefenition
	{
		[SerializeField] private string _currencyId;
		[SerializeField] private List<IapBankDefenition> _iaps;

		public string CurrencyId
		{
			get { return _currencyId; }
		}

		public List<IapBankDefenition> Iaps
		{
			get { return _iaps; }
		}
	}

	[Serializable]
	public class IapBankDefenition
	{
		[SerializeField] private string _sku;
		[SerializeField] private Texture _icon;

		public string Sku
		{
			get { return _sku; }
		}

		public Texture Icon
		{
			get { return _icon; }
		}
	}
}
