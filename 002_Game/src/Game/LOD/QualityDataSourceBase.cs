using System;
using System.Collections.Generic;
using System.Linq;
using Game.Core;

namespace Game.LOD
{
	/// <summary>
	/// A place the quality data is read from (the embedded file or the downloaded cache).
	/// </summary>
	public abstract class QualityDataSourceBase
	{
		/// <summary>
		/// The XML text of the data, or null when this source has none.
		/// </summary>
		protected abstract string ReadContents();

		/// <summary>
		/// The data of this source, or null when it has none or it can't be read.
		/// </summary>
		public QualitiesData Load()
		{
			string contents = ReadContents();
			if (string.IsNullOrEmpty(contents))
			{
				return null;
			}

			try
			{
				return SerializationUtils<QualitiesData>.DeserializeXmlString(contents, GetUsedTypes().ToArray());
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// The hash of this source's text, sent with update requests; empty when it has none.
		/// </summary>
		public string GetMd5Hash()
		{
			string contents = ReadContents();
			if (contents == null)
			{
				return string.Empty;
			}

			return MechHashUtils.GetHash(contents);
		}

		/// <summary>
		/// The categories and level types that the XML may name, for XmlSerializer.
		/// </summary>
		public List<Type> GetUsedTypes()
		{
			return typeof(QualityProperties).Assembly.GetTypes()
				.Where(t => !t.IsAbstract && (t.IsSubclassOf(typeof(QualityProperties)) || t.IsSubclassOf(typeof(SerializableQuality))))
				.ToList();
		}
	}
}
