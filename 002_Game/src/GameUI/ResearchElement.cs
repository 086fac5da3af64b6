/*
 * Base component for every laboratory research slot. It holds the shared labels, the slot's
 * research data and a lazily found screen part. Subclasses override Fill and OnClick; Fill stores
 * the research and OnClick registers the tap with ClickDisabler.
 */
using System;
using BattleMechs.Client.Message;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	public class ResearchElement : MonoBehaviour
	{
		public Text boostPrice;

		public Text startPrice;

		public Image progressBar;

		public Text reward;

		public Text timeStatus;

		public Text action;

		public bool isPremium;

		public CommonResearchElement parent;

		public ResearchInfo researchInfo;

		/// <summary>
		/// -1 means no unlock level is set, and the locked slot then leaves its level text alone.
		/// </summary>
		public int levelAvailable = -1;
		private LaboratoryResearchUIScreenPart _screenPart;

		protected LaboratoryResearchUIScreenPart screenPart
		{
			get
			{
				// The screen part is looked up once in the scene and cached on first access.
				if (_screenPart == null)
				{
					_screenPart = UnityEngine.Object.FindObjectOfType<LaboratoryResearchUIScreenPart>();
				}
				return _screenPart;
			}
		}

		public virtual void Fill(ResearchInfo research)
		{
			researchInfo = research;
		}

		public virtual void OnClick()
		{
			ClickDisabler.instance.Clicked();
		}
	}
}
