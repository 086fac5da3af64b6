using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using BattleMechs.Client;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.GZip;
using MessagePack;

namespace RestClient
{
	/// <summary>
	/// A REST answer kept as it came: the body bytes, their format and whether they are gzipped. It
	/// is read by the rules WWWTask reads answers with, and can be written to a stream and read back.
	/// </summary>
	public class RawResponse
	{
		private readonly byte[] _body;
		private readonly SerializationFormat _format;
		private readonly bool _zipped;

		/// <summary>
		/// A MessagePack content type marks a MessagePack body; anything else is XML.
		/// </summary>
		public RawResponse(byte[] body, string contentType, bool zipped)
		{
			_body = body ?? new byte[0];
			_format = contentType != null && contentType.StartsWith(MsgPackContent.ContentType, StringComparison.OrdinalIgnoreCase)
				? SerializationFormat.MsgPack
				: SerializationFormat.Xml;
			_zipped = zipped;
		}

		/// <summary>
		/// Reads what Write wrote with the same signature; another signature or broken data throws
		/// InvalidDataException.
		/// </summary>
		public RawResponse(Stream stream, string signature)
		{
			try
			{
				using (var reader = new BinaryReader(stream, Encoding.UTF8, true))
				{
					if (reader.ReadString() != signature)
						throw new InvalidDataException("The data isn't headed " + signature);
					_format = (SerializationFormat)reader.ReadByte();
					_zipped = reader.ReadBoolean();
					int length = reader.ReadInt32();
					if (!Enum.IsDefined(typeof(SerializationFormat), _format) || length < 0 || stream.CanSeek && length > stream.Length - stream.Position)
						throw new InvalidDataException("Broken " + signature + " data");
					_body = reader.ReadBytes(length);
					if (_body.Length != length)
						throw new InvalidDataException("Broken " + signature + " data: cut short");
				}
			} catch (IOException e)
			{
				throw new InvalidDataException("Broken " + signature + " data: " + e.Message);
			} catch (FormatException e)
			{
				throw new InvalidDataException("Broken " + signature + " data: " + e.Message);
			}
		}

		/// <summary>
		/// The body as text, unzipped; empty when the zipped body is broken.
		/// </summary>
		public string Text
		{
			get { return Encoding.UTF8.GetString(Unzipped()); }
		}

		/// <summary>
		/// Throws SerializationException when the body isn't a T.
		/// </summary>
		public T Deserialize<T>() where T : class
		{
			T result = Read<T>();
			if (result == null)
				throw new SerializationException(string.Format("The answer isn't a {0}", typeof(T).Name));
			return result;
		}

		/// <summary>
		/// A MessagePack body is read with the generated formatters, any other as XML; null when the
		/// body isn't a T.
		/// </summary>
		public T Read<T>() where T : class
		{
			if (_format == SerializationFormat.Xml)
				return (T)AbstractResource.Deserialize<T>(Text);
			try
			{
				return MessagePackSerializer.Deserialize<T>(Unzipped(), MsgPackContent.Resolver);
			} catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Writes the signature, then the answer as it came.
		/// </summary>
		public void Write(Stream stream, string signature)
		{
			using (var writer = new BinaryWriter(stream, Encoding.UTF8, true))
			{
				writer.Write(signature);
				writer.Write((byte)_format);
				writer.Write(_zipped);
				writer.Write(_body.Length);
				writer.Write(_body);
			}
		}

		private byte[] Unzipped()
		{
			if (!_zipped)
				return _body;
			try
			{
				using (var unzipper = new GZipInputStream(new MemoryStream(_body)))
				using (var result = new MemoryStream())
				{
					unzipper.CopyTo(result);
					return result.ToArray();
				}
			} catch (SharpZipBaseException)
			{
				return new byte[0];
			} catch (IOException)
			{
				return new byte[0];
			}
		}
	}
}
