// Stands in for Unity's TextAsset: a text file loaded through Resources.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private readonly string _text;

		private TextAsset() : this(string.Empty)
		{
		}

		public TextAsset(string text)
		{
			_text = text ?? string.Empty;
		}

		public string text
		{
			get { return _text; }
		}

		public byte[] bytes
		{
			get { return Encoding.UTF8.GetBytes(_text); }
		}
	}
}
