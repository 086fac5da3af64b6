/*
 * Contract for a capture zone's projector: showing or hiding it, setting its colour and alpha, and
 * an Active flag.
 */
using UnityEngine;

namespace Gameplay.KOH.CaptureZone
{
	public interface ICaptureZoneProjector
	{
		void ShowCaptureZone(bool active);

		void SetColor(Color color);
		void SetAlpha(float alpha);

		bool Active { get; set; }
	}
}
