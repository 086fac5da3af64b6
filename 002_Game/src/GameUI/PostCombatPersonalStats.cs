using System;
using System.Collections;
using BattleMechs.Client.Message.Battle;
using Game.Logger;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// The post-combat screen's personal rewards: the soft currency and experience of the battle's
	/// TOTAL reward (with the video ad's reward once the ad was watched), counted up from zero by
	/// the animation, which can be sped up to its end.
	/// </summary>
	public class PostCombatPersonalStats : MonoBehaviour
	{
		public enum PersonalRewardCurrency
		{
			XP,
			SC,
			Percents
		}

		private const string TotalReward = "TOTAL";
		private const string PremiumReward = "PREMIUM";
		private const string VideoAdReward = "VIDEO_AD_REWARD";

		[SerializeField]
		private Text _softText;

		[SerializeField]
		private Text _xpText;

		[SerializeField]
		private float _animationSeconds = 1f;

		private int _soft;
		private int _xp;
		private Coroutine _animation;

		public event Action animationFinishedEvent;

		public bool VideoAdShowed { get; set; }

		/// <summary>
		/// The soft currency premium would have added (the server's PREMIUM reward).
		/// </summary>
		public int ScBonus
		{
			get { return GetRewardForType(PersonalRewardCurrency.SC, PremiumReward); }
		}

		public int XpBonus
		{
			get { return GetRewardForType(PersonalRewardCurrency.XP, PremiumReward); }
		}

		/// <summary>
		/// The amount in that currency of the battle's reward of that type (0 without one), less the
		/// repair's when it is given; Percents is the reward's count.
		/// </summary>
		public int GetRewardForType(PersonalRewardCurrency currency, string rewardType, Reward repair = null)
		{
			var info = MatchLogger.info;
			var rewards = info != null && info.matchResult != null ? info.matchResult.rewards : null;
			var reward = rewards != null ? rewards.Find(r => r.rewardType == rewardType) : null;
			if (reward == null)
			{
				return 0;
			}
			var amount = Amount(reward, currency);
			return repair != null ? amount - Amount(repair, currency) : amount;
		}

		private static int Amount(Reward reward, PersonalRewardCurrency currency)
		{
			switch (currency)
			{
				case PersonalRewardCurrency.XP:
					return reward.expAmount;
				case PersonalRewardCurrency.SC:
					return reward.softAmount;
				default:
					return reward.count;
			}
		}

		/// <summary>
		/// Takes the rewards of the logged battle.
		/// </summary>
		public void FillPersonalStats()
		{
			_soft = GetRewardForType(PersonalRewardCurrency.SC, TotalReward);
			_xp = GetRewardForType(PersonalRewardCurrency.XP, TotalReward);
			if (VideoAdShowed)
			{
				_soft += GetRewardForType(PersonalRewardCurrency.SC, VideoAdReward);
				_xp += GetRewardForType(PersonalRewardCurrency.XP, VideoAdReward);
			}
		}

		/// <summary>
		/// Counts the rewards up from zero anew.
		/// </summary>
		public void PlayNewAnimation()
		{
			StopAnimation();
			if (!isActiveAndEnabled)
			{
				Finish();
				return;
			}
			_animation = StartCoroutine(Animate());
		}

		public void SpeedUpAnimation()
		{
			StopAnimation();
			Finish();
		}

		private void StopAnimation()
		{
			if (_animation != null)
			{
				StopCoroutine(_animation);
				_animation = null;
			}
		}

		private IEnumerator Animate()
		{
			for (float time = 0f; time < _animationSeconds; time += Time.deltaTime)
			{
				Show(time / _animationSeconds);
				yield return null;
			}
			_animation = null;
			Finish();
		}

		private void Finish()
		{
			Show(1f);
			if (animationFinishedEvent != null)
			{
				animationFinishedEvent();
			}
		}

		private void Show(float part)
		{
			_softText.text = UIUtils.GetFormatedStringForBigValues((int)(_soft * part));
			_xpText.text = UIUtils.GetFormatedStringForBigValues((int)(_xp * part));
		}
	}
}
