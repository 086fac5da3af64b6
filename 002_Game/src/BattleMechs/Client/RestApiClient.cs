/*
 * Keeps process-wide REST client state in static fields: the API base URL, the MessagePack switch,
 * the coroutine host and one lazily built instance per resource type. Each resource getter creates
 * its instance on first read through ??, and the API_URL setter clears every cached instance so
 * the next read builds it again. The MonoBehaviour getter finds or creates the Client component,
 * and SubscribeToResponse attaches listeners to the static OnResponse event on AbstractResource.
 */
using System;
using BattleMechs.Client.Message;
using UnityEngine;

namespace BattleMechs.Client
{
	/// <summary>
	/// The REST server's address and its resources. Each resource takes API_URL when first used, so
	/// setting API_URL makes them anew.
	/// </summary>
	public static class RestApiClient
	{
		/// <summary>
		/// Returned by API_URL as stored, with no default or check, so it reads null until
		/// assigned.
		/// </summary>
		private static string _apiUrl;
		/// <summary>
		/// Unity's overloaded == makes a destroyed component compare equal to null, so the getter
		/// searches again once a scene unload destroys the cached Client.
		/// </summary>
		private static MonoBehaviour _monoBehaviour;
		/// <summary>
		/// Each resource cache stays null until its getter first runs and goes back to null
		/// whenever API_URL is set.
		/// </summary>
		private static FestivalResource _festivalResource;
		private static LabResource _labResource;
		private static MatchMakingResource _matchMakingResource;
		private static BattleResource _battleResource;
		private static OfferResource _offerResource;
		private static PlayerResource _playerResource;
		private static ServerBalanceResource _serverBalanceResource;
		private static MechResource _mechResource;
		private static EquipmentResource _equipmentResource;
		private static ModuleResource _moduleResource;
		private static ClanResource _clanResource;
		private static ProposalResource _proposalResource;
		private static LeagueResource _leagueResource;
		private static TransactionResource _transactionResource;
		private static CommunicationResource _communicationResource;
		private static CommonResource _commonResource;
		private static QuestResource _questResource;
		private static ProductResource _productResource;
		private static FriendResource _friendResource;

		/// <summary>
		/// The base URL of the REST API, a setting the host points at its server.
		/// </summary>
		public static string API_URL
		{
			get { return _apiUrl; }
			set
			{
				// The setter never compares with the old value, so assigning the same URL again
				// still discards every resource.
				_apiUrl = value;
				// Clears all nineteen caches, one per getter below; a resource field left out of
				// this list would keep the instance built before the change.
				_festivalResource = null;
				_labResource = null;
				_matchMakingResource = null;
				_battleResource = null;
				_offerResource = null;
				_playerResource = null;
				_serverBalanceResource = null;
				_mechResource = null;
				_equipmentResource = null;
				_moduleResource = null;
				_clanResource = null;
				_proposalResource = null;
				_leagueResource = null;
				_transactionResource = null;
				_communicationResource = null;
				_commonResource = null;
				_questResource = null;
				_productResource = null;
				_friendResource = null;
			}
		}

		/// <summary>
		/// Whether requests that may ask for MessagePack answers do so.
		/// </summary>
		public static bool MsgPackEnabled { get; set; }

		/// <summary>
		/// The server refused MessagePack: requests ask for XML from now on.
		/// </summary>
		public static void ForceDisableMsgPack()
		{
			// Only clears the flag; nothing in this class sets it back to true.
			MsgPackEnabled = false;
		}

		public static void SubscribeToResponse(Action<AbstractMessage> onResponse)
		{
			// The event is static, so the handler stays attached for the life of the process, and
			// adding the same handler twice makes it run twice per response.
			AbstractResource.OnResponse += onResponse;
		}

		/// <summary>
		/// Runs the network coroutines: the scene's Client, or one made for it that outlives scenes.
		/// </summary>
		public static MonoBehaviour MonoBehaviour
		{
			get
			{
				// First looks for a Client already in the loaded scenes; FindObjectOfType only
				// finds active objects.
				if (_monoBehaviour == null)
					_monoBehaviour = UnityEngine.Object.FindObjectOfType<Client>();
				if (_monoBehaviour == null)
				{
					// Fallback host: a new GameObject kept across scene loads by
					// DontDestroyOnLoad, so later reads find it through the cached field instead
					// of creating another.
					var go = new GameObject("RestApiClient");
					UnityEngine.Object.DontDestroyOnLoad(go);
					_monoBehaviour = go.AddComponent<Client>();
				}
				return _monoBehaviour;
			}
		}

		public static FestivalResource FestivalResource
		{
			// Same pattern as every getter below: ?? returns the cached instance, or builds and
			// stores a new one in the same expression, so after API_URL is set the first read
			// makes a fresh FestivalResource.
			get { return _festivalResource ?? (_festivalResource = new FestivalResource()); }
		}

		public static QuestResource QuestResource
		{
			get { return _questResource ?? (_questResource = new QuestResource()); }
		}

		public static LabResource LabResource
		{
			get { return _labResource ?? (_labResource = new LabResource()); }
		}

		public static BattleResource BattleResource
		{
			get { return _battleResource ?? (_battleResource = new BattleResource()); }
		}

		public static FriendResource FriendResource
		{
			get { return _friendResource ?? (_friendResource = new FriendResource()); }
		}

		public static MatchMakingResource MatchMakingResource
		{
			get { return _matchMakingResource ?? (_matchMakingResource = new MatchMakingResource()); }
		}

		public static ProductResource ProductResource
		{
			get { return _productResource ?? (_productResource = new ProductResource()); }
		}

		public static OfferResource OfferResource
		{
			get { return _offerResource ?? (_offerResource = new OfferResource()); }
		}

		public static PlayerResource PlayerResource
		{
			get { return _playerResource ?? (_playerResource = new PlayerResource()); }
		}

		public static MechResource MechResource
		{
			get { return _mechResource ?? (_mechResource = new MechResource()); }
		}

		public static EquipmentResource EquipmentResource
		{
			get { return _equipmentResource ?? (_equipmentResource = new EquipmentResource()); }
		}

		public static ModuleResource ModuleResource
		{
			get { return _moduleResource ?? (_moduleResource = new ModuleResource()); }
		}

		public static ClanResource ClanResource
		{
			get { return _clanResource ?? (_clanResource = new ClanResource()); }
		}

		public static ProposalResource ProposalResource
		{
			get { return _proposalResource ?? (_proposalResource = new ProposalResource()); }
		}

		public static LeagueResource LeagueResource
		{
			get { return _leagueResource ?? (_leagueResource = new LeagueResource()); }
		}

		public static TransactionResource TransactionResource
		{
			get { return _transactionResource ?? (_transactionResource = new TransactionResource()); }
		}

		public static CommunicationResource CommunicationResource
		{
			get { return _communicationResource ?? (_communicationResource = new CommunicationResource()); }
		}

		public static CommonResource CommonResource
		{
			get { return _commonResource ?? (_commonResource = new CommonResource()); }
		}

		public static ServerBalanceResource ServerBalanceResource
		{
			get { return _serverBalanceResource ?? (_serverBalanceResource = new ServerBalanceResource()); }
		}
	}
}
