using Game.Mail;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// A balance of the top line (soft, hard currency or research points): when a
	/// CurrencyValueChangedMailMessage of its currency comes, its text counts from the old value to
	/// the new one over the duration. Listens while enabled.
	/// </summary>
	public class CurrencyAnimator : MonoBehaviour, IMailSubscriber<CurrencyValueChangedMailMessage>
	{
		public enum Type
		{
			SILVER,
			GOLD,
			RESEARCH_POINTS
		}

		[SerializeField]
		private Type _currency;

		[SerializeField]
		private Text _text;

		[SerializeField]
		private float _duration = 0.5f;

		private long _from;
		private long _to;
		private float _elapsed;

		private void OnEnable()
		{
			MailMessenger.Subscribe<CurrencyValueChangedMailMessage>(this);
		}

		private void OnDisable()
		{
			MailMessenger.Unsubscribe<CurrencyValueChangedMailMessage>(this);
			// A count cut short shows its end value.
			if (_elapsed < _duration)
			{
				_elapsed = _duration;
				Show(_to);
			}
		}

		public void MailReceived(CurrencyValueChangedMailMessage message)
		{
			if (message.Currency != _currency)
				return;
			// The top line tells of every change of the player's params: an unchanged balance
			// already shown (or being counted to) is left as it is.
			if (message.OldValue == message.NewValue && message.NewValue == _to && _text != null && !string.IsNullOrEmpty(_text.text))
				return;
			_from = message.OldValue;
			_to = message.NewValue;
			_elapsed = 0f;
			Show(_from == _to || _duration <= 0f ? _to : _from);
		}

		private void Update()
		{
			if (_elapsed >= _duration)
				return;
			_elapsed += Time.deltaTime;
			var part = Mathf.Clamp01(_elapsed / _duration);
			Show(part >= 1f ? _to : _from + (long)((_to - _from) * (double)part));
		}

		private void Show(long value)
		{
			if (_text != null)
				_text.text = UIUtils.GetFormattedStringForMoney(value);
		}
	}
}
