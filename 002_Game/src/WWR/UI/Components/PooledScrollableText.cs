using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace WWR.UI.Components
{
	/// <summary>
	/// Shows a long text as a column of Text pieces copied from a template, one per block of lines,
	/// so no single Text gets too large. Pieces are kept and reused by later texts.
	/// </summary>
	public class PooledScrollableText : MonoBehaviour
	{
		[SerializeField] private Text _template;
		[SerializeField] private int _linesPerPiece = 40;

		private readonly List<Text> _pieces = new List<Text>();

		public void SetText(string text)
		{
			var lines = (text ?? string.Empty).Replace("\r\n", "\n").Split('\n');
			var perPiece = Mathf.Max(1, _linesPerPiece);
			var count = (lines.Length + perPiece - 1) / perPiece;
			for (int i = 0; i < count; i++)
			{
				var piece = i < _pieces.Count ? _pieces[i] : CreatePiece();
				var length = Mathf.Min(perPiece, lines.Length - i * perPiece);
				piece.text = string.Join("\n", lines, i * perPiece, length);
				piece.gameObject.SetActive(true);
			}
			// Pieces left over from a longer text are hidden, not destroyed.
			for (int i = count; i < _pieces.Count; i++)
			{
				_pieces[i].gameObject.SetActive(false);
			}
		}

		private Text CreatePiece()
		{
			var piece = Instantiate(_template, _template.transform.parent);
			_pieces.Add(piece);
			return piece;
		}

		private void Awake()
		{
			_template.gameObject.SetActive(false);
		}
	}
}
