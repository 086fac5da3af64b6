using UnityEngine;

namespace Game.AnimActor
{
	/// <summary>
	/// Equipment that an ability shows or hides (a shield, an antenna) through its animator's
	/// bool parameter.
	/// </summary>
	public class AnimatedEquipment : MonoBehaviour
	{
		[SerializeField]
		private Animator _animator;
		[SerializeField]
		private string _activeParameter = "Active";

		public bool isActive { get; private set; }

		public void SetActive(bool active)
		{
			isActive = active;
			if (_animator != null)
			{
				_animator.SetBool(_activeParameter, active);
			}
		}
	}
}
