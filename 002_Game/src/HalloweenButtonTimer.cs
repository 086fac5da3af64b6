/*
 * Shows the Halloween festival's remaining time, updated once per second while enabled. It hides
 * the parent object when the countdown ends or when the festival is absent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Game.Core;

public class HalloweenButtonTimer : MonoBehaviour 
{
	[SerializeField]
	Text timer;

	Coroutine _coroutine;

	void Awake()
	{
		if (timer == null)
		{
			timer = GetComponent<Text>();
		}
		
		timer.text = string.Empty;
	}

	void OnEnable()
	{
		// Each enable starts a new countdown, and OnDisable stops it, including when the end of
		// the countdown deactivates the parent.
		_coroutine = StartCoroutine(StartCount());
	}
	
	void OnDisable()
	{
		if (_coroutine != null)
		{
			StopCoroutine(_coroutine);
			_coroutine = null;
		}
	}
	
	IEnumerator StartCount()
	{
		var waitForSecond = new WaitForSeconds(1);
		while (Game.Core.MenuContext.FestivalManager.GetFestival<HalloweenFestival>() != null && Game.Core.MenuContext.FestivalManager.GetFestival<HalloweenFestival>().EndCountdown() > 0.0f)
		{
			var halloween = Game.Core.MenuContext.FestivalManager.GetFestival<HalloweenFestival>();
			timer.text = halloween.EndCountdown() >= 0 ? UIUtils.GetStringForSeconds(halloween.EndCountdown()): string.Empty;
			yield return waitForSecond;
		}
		transform.parent.gameObject.SetActive(false);
	}
}
