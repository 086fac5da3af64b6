/*
 * Loads an asset that maps currency ids to lists of long values, exposed through the static
 * Instance that Create sets and Dispose unloads and clears. GetRanges returns the stored list of
 * the first entry whose id matches, or null if none does.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Data;
using UnityEngine;

namespace Definitions
{
	public class CurrencyIconRangesDefenition : ScriptableObject, IDisposable
	{
		[SerializeField] private List<CurrencyRangeDefenition> _currencies;
		
		public static CurrencyIconRangesDefenition Instance { get; private set; }

		public static CurrencyIconRangesDefenition Create()
		{
			return Instance = Resources.Load<CurrencyIconRangesDefenition>("Definitions/CurrencyIconRangesDefenition");
		}

		/// <summary>
		/// The returned list is the asset's own list object, so changing it changes the loaded
		/// data.
		/// </summary>
		public List<long> GetRanges(string currencyId)
		{
			foreach (var currencyRangeDefenition in _currencies)
			{
				if (currencyRangeDefenition.Id == currencyId)
					return currencyRangeDefenition.Ranges;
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
	public class CurrencyRangeDefenition
	{
		[SerializeField] private string _id;
		[SerializeField] private List<long> _ranges;

		public string Id
		{
			get { return _id; }
		}

		public List<long> Ranges
		{
			get { return _ranges; }
		}
	}
}
