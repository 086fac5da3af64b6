/*
 * Displays one upgradeable parameter in an upgrade panel: its icon, name, current value, the gain
 * an upgrade brings, and two progress bars. ShowParam is a coroutine that fills these fields. When
 * an upgrade has just ended, it plays an animation while counting the value text up and sliding
 * the outer bar from the current to the upgraded value. The inner bar then either slides the same
 * way or jumps to the upgraded position. Only the two text setters null-check their fields; the
 * others use bars, icons and the animator directly.
 */
using Game.Analitics.UI;
using Game.Localization;
using Game.UI;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	//===========================
	public class UpgradeInfoPanelElement : BaseInfoPanelElement
	{
		public Text paramValueText;
		public Text paramUpgradeValueText;

		public SliderFloatValueRange innerProgress;
		public SliderFloatValueRange outerProgress;
		public RectTransform UpgradeValueTransform;
		public Image UpgradeValueMaximumIcon;

		public RectMask2D ProgressBarMaskRect;

		public Animator animator;
		public GameObject loopProgressAnimatorIndicator;

		//==========================
		public void SetParamValueText(string text)
		{
			if (paramValueText != null)
			{
				paramValueText.text = text;
			}
		}

		//==========================
		public void SetParamUpgradeValueText(string text)
		{
			if (paramUpgradeValueText != null)
			{
				paramUpgradeValueText.text = text;
			}
		}

		//==========================
		public void SetInnerProgressBar(float value, bool visible)
		{
			innerProgress.value = value;
			innerProgress.gameObject.SetActive(visible);
		}
		//==========================
		public void SetOuterProgressBar(float value, bool visible)
		{
			outerProgress.value = value;
			outerProgress.gameObject.SetActive(visible);
		}

		/// <summary>
		/// Swaps the gain readout for the maximum icon; no code here switches it back.
		/// </summary>
		public void SetMaximumValue()
		{
			UpgradeValueTransform.gameObject.SetActive(false);
			UpgradeValueMaximumIcon.gameObject.SetActive(true);
		}

		//==========================
		public void ShowProgressIdleAnimation(bool bShow)
		{
			ProgressBarMaskRect.gameObject.SetActive(bShow);
			loopProgressAnimatorIndicator.SetActive(bShow);
		}

		//==========================
		public IEnumerator ShowParam(
			Sprite icon,
			string paramName,
			string unitName,
			float currentValue,
			float upgradedValue,
			float minValue,
			float maxValue,
			float progressAnimTime,
			bool upgradeEnded,
			bool advanceInnerValue
		)
		{

			SetImage(icon);

			if (!String.IsNullOrEmpty(unitName))
				unitName = Localization.GetText(unitName, true);
			// Wrapped even when empty, so the unit suffix always carries the size tag.
			unitName = "<size=18>" + unitName + "</size>";

			// Values are normalized to 0..1 over the min–max range; e.g. min 10, max 50, current
			// 20 gives 0.25 and upgraded 30 gives 0.5. A zero or negative range puts both at 0.
			float div = maxValue - minValue;

			float normalCurrentValue = (div > 0) ? (currentValue - minValue) / div : 0;
			float normalUpgradedValue= (div > 0) ? (upgradedValue - minValue) / div : 0;

			float upgradeStep = upgradedValue - currentValue;
			string upgradeStepString = String.Empty;
			// Only a positive gain is shown, with a plus sign and the unit; otherwise the gain
			// readout is hidden.
			if (upgradeStep > 0)
			{
				UpgradeValueTransform.gameObject.SetActive(true);
				upgradeStepString = FontColor.GetActive(String.Format("+{0}", UIUtils.GetFormatedStringForBigValues(upgradeStep)) + unitName);
			}
			else
			{
				UpgradeValueTransform.gameObject.SetActive(false);
			}

			SetText(Localization.GetText(paramName, false));
			SetParamUpgradeValueText(String.Format("{0}", upgradeStepString));
			SetOuterProgressBar(normalCurrentValue, true);

			if (upgradeEnded)
			{
				// The number animation is started but not awaited, so it runs alongside the outer
				// bar over the same progressAnimTime.
				animator.Play("PlayUpgradeAnimation");
				
				//animate value text changing
				StartCoroutine(AnimateNumberInTextField(paramValueText, currentValue, upgradedValue, progressAnimTime, unitName));
				
				// in some cases we need to animate inner progress bar changing too.
				if (advanceInnerValue)
				{
					SetInnerProgressBar(normalCurrentValue, true); // show inner progress bar on current value
				}
				else
				{
					SetInnerProgressBar(normalUpgradedValue, true);// show inner progress bar on upgraded value
				}

				yield return StartCoroutine(AnimateProgressBar(outerProgress, normalCurrentValue, normalUpgradedValue, progressAnimTime)); // animate out progress bar

			}
			else
			{
				// In this branch the value text is set to currentValue directly, without
				// animation.
				float lastValue = upgradeEnded ? upgradedValue : currentValue;
				SetParamValueText(String.Format("{0} <color=#86A3AC>{1}</color>", UIUtils.GetFormatedStringForBigValues(lastValue), unitName));
			}
			
			// In the upgradeEnded case this runs only after the outer bar has finished, so the two
			// bars animate one after the other.
			if (advanceInnerValue)
			{
				yield return StartCoroutine(AnimateProgressBar(innerProgress, normalCurrentValue, normalUpgradedValue, progressAnimTime)); // animate inner progress
			}
			else
			{
				SetInnerProgressBar(normalUpgradedValue, true);
			}

			// The maximum state is chosen from the current value reaching maxValue, not from the
			// upgraded value.
			if (Mathf.Approximately(maxValue, currentValue) )
			{
				SetMaximumValue();
			}
		}


		//===========================
		IEnumerator AnimateProgressBar(SliderFloatValueRange bar, float startValue, float endValue, float animTime)
		{

			float remainTime = animTime;
			// Speed is per second; e.g. 0.25 to 0.5 over 0.5 s moves 0.5 per second. An animTime
			// of 0 skips the loop and snaps straight to endValue.
			float speed = (endValue - startValue) / animTime;
			float currentValue = startValue;

			while (remainTime > 0)
			{
				// The value is written before it is advanced, so a frame may show slightly less
				// than endValue until the final assignment.
				bar.value = currentValue;
				currentValue += speed*Time.deltaTime;
				remainTime -= Time.deltaTime;
				yield return null;
			}

			// Snaps to the exact end value to remove drift from stepping by frame time.
			bar.value = endValue;

		}

		//===========================
		IEnumerator AnimateNumberInTextField(Text text, float startValue, float endValue, float animTime, string unitName)
		{

			float remainTime = animTime;
			float speed = (endValue - startValue) / animTime;
			float currentValue = startValue;

			while (remainTime > 0)
			{
				// Uses the same value-plus-coloured-unit layout as ShowParam so the text does not
				// change format when the animation ends.
				text.text = string.Format("{0} <color=#86A3AC>{1}</color>",UIUtils.GetFormatedStringForBigValues(currentValue), unitName );
				currentValue += speed * Time.deltaTime;
				remainTime -= Time.deltaTime;
				yield return null;
			}

			text.text = string.Format("{0} <color=#86A3AC>{1}</color>",UIUtils.GetFormatedStringForBigValues(endValue),unitName);
		}
	}
}
