using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// A currency panel of the top line: shown while its currency is available to the player, checked
	/// again on the events it subscribes; its plus button leads to where the currency is got.
	/// </summary>
	public abstract class BaseSubPanel : MonoBehaviour
	{
		protected virtual void Awake ()
		{
			Subscribe();
		}

		protected virtual void Start ()
		{
			ActivateIfPossible();
		}

		protected virtual void OnDestroy ()
		{
			Unsubscribe();
		}

		/// <summary>
		/// Subscribes to the events after which availability is checked again; a reload may bring
		/// new server params.
		/// </summary>
		protected virtual void Subscribe ()
		{
			Player.playerLoadedEvent += ActivateIfPossible;
		}

		protected virtual void Unsubscribe ()
		{
			Player.playerLoadedEvent -= ActivateIfPossible;
		}

		/// <summary>
		/// Shows the panel while its currency is available, hides it otherwise.
		/// </summary>
		protected void ActivateIfPossible ()
		{
			gameObject.SetActive(IsAvailable);
		}

		/// <summary>
		/// The plus button's click.
		/// </summary>
		public abstract void OnPlusClick ();

		protected abstract bool IsAvailable { get; }

		/// <summary>
		/// The currency the panel stands for.
		/// </summary>
		protected abstract Price.CurrencyType GetCurrencyType ();
	}
}
