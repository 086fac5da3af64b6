// Stands in for Unity's CanvasGroup: alpha, interactable (Selectables below honour it) and blocksRaycasts for a part of the UI.
namespace UnityEngine
{
	public sealed class CanvasGroup : Behaviour
	{
		[SerializeField]
		private float _alpha = 1f;
		[SerializeField]
		private bool _interactable = true;
		[SerializeField]
		private bool _blocksRaycasts = true;

		/// <summary>Opacity of the group, kept in 0..1.</summary>
		public float alpha
		{
			get { return _alpha; }
			set { _alpha = Mathf.Clamp01(value); }
		}

		/// <summary>False makes the Selectables on this object and below it not interactable.</summary>
		public bool interactable
		{
			get { return _interactable; }
			set { _interactable = value; }
		}

		public bool blocksRaycasts
		{
			get { return _blocksRaycasts; }
			set { _blocksRaycasts = value; }
		}
	}
}
