using UnityEngine;

namespace Game.AnimActor
{
	/// <summary>
	/// The stalker's antenna glow: switched on for a time, it switches itself off when that time is
	/// up.
	/// </summary>
	public class ChargeStalkerAntenna : MonoBehaviour
	{
		[SerializeField]
		private GameObject _effect;

		private float _offTime;

		public void SetActive(bool active, float duration)
		{
			_offTime = Time.time + duration;
			if (_effect != null)
			{
				_effect.SetActive(active);
			}

			enabled = active;
		}

		private void Update()
		{
			if (Time.time >= _offTime)
			{
				SetActive(false, 0f);
			}
		}
	}
}
