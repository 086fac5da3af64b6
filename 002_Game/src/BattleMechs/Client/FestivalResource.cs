/*
 * Sends the festival requests. Each method builds a path relative to the "festival" resource and,
 * where the request carries arguments, packs them into a bean. It then hands the path, bean and
 * callbacks to the base class's DoGet or DoPost. Every method returns the Holder that call
 * produces, so callers receive it unchanged.
 */
using System;
using BattleMechs.Client.Message;
using Game.Core;

namespace BattleMechs.Client
{
	public class FestivalResource : AbstractResource
	{
		public FestivalResource() : base("festival") {}

		public Holder GetSettings(Action<FestivalClientSettings> onSuccess, ErrorCallback onError)
		{
			// The response type is inferred from onSuccess as FestivalClientSettings, because no
			// explicit type argument is given here.
			return DoGet("settings", onSuccess, onError);
		}

		public Holder OpenChest(int count, Action<PlayerRewardMessage> onSuccess, ErrorCallback onError)
		{
			BeanWithInt bean = new BeanWithInt(count);
			return DoPost<PlayerRewardMessage>("chest/open", bean, onSuccess, onError);
		}

		public Holder OpenNormalChest(string type, int count, Action<PlayerRewardMessage> onSuccess, ErrorCallback onError)
		{
			// The chest type and the count travel together in one bean. The gold and generic chest
			// calls send only the count.
			BeanIdWithInt bean = new BeanIdWithInt(type, count);
			return DoPost<PlayerRewardMessage>("chest/normal/open", bean, onSuccess, onError);
		}

		public Holder OpenGoldChest(int count, Action<PlayerRewardMessage> onSuccess, ErrorCallback onError)
		{
			BeanWithInt bean = new BeanWithInt(count);
			return DoPost<PlayerRewardMessage>("chest/gold/open", bean, onSuccess, onError);
		}

		public Holder GetRewardHistory(Action<AllRewardMessage> onSuccess, ErrorCallback onError)
		{
			return DoGet<AllRewardMessage>("chest/history", onSuccess, onError);
		}
	
		public Holder GetFestivalEndCompensation(string id, Action<AllRewardMessage> onSuccess, ErrorCallback onError)
		{
			// The id is inserted without escaping. A null id formats as an empty string, which
			// gives "chest/history/".
			string path = string.Format("chest/history/{0}", id);
			return DoGet<AllRewardMessage>(path, onSuccess, onError);
		}

		public Holder GetAllReward(Action<ChestSettingsMessage> onSuccess, ErrorCallback onError)
		{
			return DoGet<ChestSettingsMessage>("chest/settings", onSuccess, onError);
		}
		
		public Holder GetAllChestsSettings(Action<ChestSettingsWithTypeList> onSuccess, ErrorCallback onError)
		{
			return DoGet<ChestSettingsWithTypeList>("chest/settings/all", onSuccess, onError);
		}

		public Holder GetRareDropLog(Action<RareItemsDropMessage> onSuccess, ErrorCallback onError)
		{
			return DoGet<RareItemsDropMessage>("raredrop/list", onSuccess, onError);
		}
	}
}
