// Stands in for Unity's TextAsset: a text or binary data file loaded through Resources.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private readonly string _text;
		private readonly byte[] _bytes;

		private TextAsset() : this(string.Empty)
		{
		}

		public TextAsset(string text)
		{
			_text = text ?? string.Empty;
		}

		/// <summary>A data file's contents: bytes keeps them as they are, text reads them as UTF-8.</summary>
		internal TextAsset(byte[] bytes) : this(Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'))
		{
			_bytes = bytes;
		}

		public string text
		{
			get { return _text; }
		}

		public byte[] bytes
		{
			get { return _bytes ?? Encoding.UTF8.GetBytes(_text); }
		}
	}
}
