using System;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using Game.Core;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// The laboratory's slots: on activation the laboratory state is fetched and each slot shows
	/// its state; its elements start a research (simple for soft, premium for hard) and collect a
	/// done one after its reward has faded. Every answer brings the new state; a failed request
	/// shows the no-connection popup.
	/// </summary>
	public class LaboratoryResearchUIScreenPart : BaseUIScreenPart
	{
		private const string AnalyticsSource = "laboratory";

		[SerializeField]
		private CommonResearchElement[] _slots;

		private long _collectedResearchId;

		private Holder _request;

		public override void Activate()
		{
			base.Activate();
			RefreshLabState();
		}

		public override void Deactivate()
		{
			Holder.SafeRelease(ref _request);
			base.Deactivate();
		}

		public void RefreshLabState()
		{
			if (_request != null)
				return;
			ClickDisabler.instance.dataReceived = false;
			_request = MenuContext.LaboratoryService.List(Show, Failed);
		}

		public void OnAddSimple(ResearchInfo research, int slot, int softPrice, int hardPrice, int rpReward)
		{
			ClickDisabler.instance.dataReceived = false;
			Holder.SafeRelease(ref _request);
			_request = MenuContext.LaboratoryService.AddSimple(softPrice, Show, Failed, AnalyticsSource);
		}

		public void OnAddPremium(ResearchInfo research, int softPrice, int hardPrice, int rpReward)
		{
			ClickDisabler.instance.dataReceived = false;
			Holder.SafeRelease(ref _request);
			_request = MenuContext.LaboratoryService.AddPremium(hardPrice, Show, Failed, AnalyticsSource);
		}

		/// <summary>
		/// Fades the research's reward (its text and icon) out, then runs onFaded; the research is
		/// the one OnAbsorbResearch collects.
		/// </summary>
		public void FadeReady(int researchId, Text reward, Image rpImage, int slot, int rpReward, int hardPrice, Action onFaded)
		{
			_collectedResearchId = researchId;
			if (reward != null)
				reward.color = new Color(reward.color.r, reward.color.g, reward.color.b, 0f);
			if (rpImage != null)
				rpImage.color = new Color(rpImage.color.r, rpImage.color.g, rpImage.color.b, 0f);
			onFaded();
		}

		public void OnAbsorbResearch()
		{
			Holder.SafeRelease(ref _request);
			_request = MenuContext.LaboratoryService.AbsorbResearch(_collectedResearchId, Show, Failed);
		}

		private void Show(LaboratoryMessage lab)
		{
			_request = null;
			ClickDisabler.instance.dataReceived = true;
			foreach (var slot in _slots)
				slot.Fill(lab);
		}

		private void Failed(int status, ResponseError code, ErrorMessage message)
		{
			_request = null;
			ClickDisabler.instance.dataReceived = true;
			ErrorPopup.CreateNoConnection();
		}
	}
}
