// Stands in for Unity's ImageConversion and ColorUtility: textures to and from PNG files, colors to HTML strings.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public static class ImageConversion
	{
		private static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };

		/// <summary>The texture as an 8-bit RGBA PNG (rows top to bottom, as PNG keeps them).</summary>
		public static byte[] EncodeToPNG(this Texture2D tex)
		{
			int w = tex.width, h = tex.height;
			var raw = new MemoryStream();
			for (int y = h - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < w; x++)
				{
					Color32 c = tex.Pixels[y * w + x];
					raw.WriteByte(c.r);
					raw.WriteByte(c.g);
					raw.WriteByte(c.b);
					raw.WriteByte(c.a);
				}
			}
			var output = new MemoryStream();
			output.Write(Signature, 0, Signature.Length);
			var header = new byte[13];
			WriteInt(header, 0, w);
			WriteInt(header, 4, h);
			header[8] = 8;
			// The color type is always 6 (RGBA) here, whatever the texture format, while Unity
			// writes no alpha channel for RGB24 textures.
			header[9] = 6;
			WriteChunk(output, "IHDR", header);
			var compressed = new MemoryStream();
			using (var z = new ZLibStream(compressed, CompressionLevel.Optimal, true))
				raw.WriteTo(z);
			WriteChunk(output, "IDAT", compressed.ToArray());
			WriteChunk(output, "IEND", new byte[0]);
			return output.ToArray();
		}

		/// <summary>Reads a PNG (8-bit gray, RGB or RGBA, not interlaced) into the texture, resizing it; false if it can't.</summary>
		public static bool LoadImage(Texture2D tex, byte[] data, bool markNonReadable)
		{
			// markNonReadable is never read, so the texture stays readable, while Unity frees its
			// CPU copy when it is true; Unity's LoadImage is also an extension method and decodes
			// JPG too, which gives false here.
			if (data == null || data.Length < 8 || !StartsWithSignature(data))
				return false;
			int w = 0, h = 0, colorType = 0, depth = 0, interlace = 0;
			var idat = new MemoryStream();
			for (int pos = 8; pos + 8 <= data.Length;)
			{
				int length = ReadInt(data, pos);
				string type = Encoding.ASCII.GetString(data, pos + 4, 4);
				int body = pos + 8;
				if (length < 0 || body + length > data.Length)
					return false;
				if (type == "IHDR")
				{
					w = ReadInt(data, body);
					h = ReadInt(data, body + 4);
					depth = data[body + 8];
					colorType = data[body + 9];
					interlace = data[body + 12];
				}
				else if (type == "IDAT")
				{
					idat.Write(data, body, length);
				}
				pos = body + length + 4;
			}
			int channels = colorType == 6 ? 4 : colorType == 2 ? 3 : colorType == 0 ? 1 : 0;
			if (channels == 0 || depth != 8 || interlace != 0 || w <= 0 || h <= 0)
				return false;
			idat.Position = 0;
			var raw = new MemoryStream();
			using (var z = new ZLibStream(idat, CompressionMode.Decompress))
				z.CopyTo(raw);
			var bytes = raw.ToArray();
			int stride = w * channels;
			if (bytes.Length < h * (stride + 1))
				return false;
			var previous = new byte[stride];
			var row = new byte[stride];
			tex.Resize(w, h);
			for (int y = 0; y < h; y++)
			{
				int start = y * (stride + 1);
				Unfilter(bytes[start], bytes, start + 1, row, previous, channels);
				for (int x = 0; x < w; x++)
				{
					int i = x * channels;
					var c = channels == 1 ? new Color32(row[i], row[i], row[i], 255)
						: new Color32(row[i], row[i + 1], row[i + 2], channels == 4 ? row[i + 3] : (byte)255);
					tex.Pixels[(h - 1 - y) * w + x] = c;
				}
				var swap = previous;
				previous = row;
				row = swap;
			}
			return true;
		}

		public static bool LoadImage(Texture2D tex, byte[] data)
		{
			return LoadImage(tex, data, false);
		}

		private static void Unfilter(int filter, byte[] source, int offset, byte[] row, byte[] previous, int bpp)
		{
			for (int i = 0; i < row.Length; i++)
			{
				int a = i >= bpp ? row[i - bpp] : 0;
				int b = previous[i];
				int c = i >= bpp ? previous[i - bpp] : 0;
				int predictor;
				switch (filter)
				{
					case 1: predictor = a; break;
					case 2: predictor = b; break;
					case 3: predictor = (a + b) / 2; break;
					case 4: predictor = Paeth(a, b, c); break;
					default: predictor = 0; break;
				}
				row[i] = (byte)(source[offset + i] + predictor);
			}
		}

		private static int Paeth(int a, int b, int c)
		{
			int p = a + b - c;
			int pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
			if (pa <= pb && pa <= pc)
				return a;
			return pb <= pc ? b : c;
		}

		private static bool StartsWithSignature(byte[] data)
		{
			for (int i = 0; i < Signature.Length; i++)
			{
				if (data[i] != Signature[i])
					return false;
			}
			return true;
		}

		private static void WriteChunk(Stream output, string type, byte[] body)
		{
			var head = new byte[8];
			WriteInt(head, 0, body.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
			output.Write(head, 0, 8);
			output.Write(body, 0, body.Length);
			uint crc = Crc32(head, 4, 4, 0xFFFFFFFFu);
			crc = Crc32(body, 0, body.Length, crc) ^ 0xFFFFFFFFu;
			var tail = new byte[4];
			WriteInt(tail, 0, (int)crc);
			output.Write(tail, 0, 4);
		}

		private static uint Crc32(byte[] data, int offset, int count, uint crc)
		{
			for (int i = offset; i < offset + count; i++)
			{
				crc ^= data[i];
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
			}
			return crc;
		}

		private static void WriteInt(byte[] buffer, int offset, int value)
		{
			buffer[offset] = (byte)(value >> 24);
			buffer[offset + 1] = (byte)(value >> 16);
			buffer[offset + 2] = (byte)(value >> 8);
			buffer[offset + 3] = (byte)value;
		}

		private static int ReadInt(byte[] buffer, int offset)
		{
			return (buffer[offset] << 24) | (buffer[offset + 1] << 16) | (buffer[offset + 2] << 8) | buffer[offset + 3];
		}
	}

	public static class ColorUtility
	{
		public static string ToHtmlStringRGBA(Color color)
		{
			Color32 c = color;
			return string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", c.r, c.g, c.b, c.a);
		}
	}
}
