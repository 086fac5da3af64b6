/*
 * Tests quality data sources with persistentDataPath pointed at a fresh temp folder. The resource
 * loader is replaced so the embedded quality file is XML with format version 2 and level Embedded.
 * Xml builds such files with only the shadows category. The container starts from the embedded
 * source and accepts a downloaded cache only when its format version matches; an accepted cache
 * persists, since a new CachedQualityDataSource loads it. Dispose restores the loader and deletes
 * the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Game;
using Game.LOD;
using UnityEngine;
using Xunit;

namespace Tests.Quality
{
	/// <summary>
	/// The quality data comes from the embedded file, or from a downloaded cache while the cache's
	/// format version matches the embedded one; the service answers the level in force per category.
	/// </summary>
	public class QualitySourcesTests : IDisposable
	{
		/// <summary>
		/// The host's loader, restored in Dispose so that other tests get real assets again.
		/// </summary>
		private readonly Func<string, Type, UnityEngine.Object> _hostLoader = Resources.AssetLoader;
		private readonly string _folder = Path.Combine(Path.GetTempPath(), "quality-" + Guid.NewGuid().ToString("N"));

		public QualitySourcesTests()
		{
			Application.persistentDataPath = _folder;
			string embedded = Xml(2, "Embedded");
			// Only the embedded resource path answers; every other load returns null.
			Resources.AssetLoader = (path, type) => path == EmbeddedQualityDataSource.ResourcePath ? new TextAsset(embedded) : null;
		}

		public void Dispose()
		{
			Resources.AssetLoader = _hostLoader;
			Application.persistentDataPath = null;
			Directory.Delete(_folder, true);
		}

		private static string Xml(int formatVersion, string level)
		{
			var shadows = new ShadowsQuality();
			shadows.settings.Add(new ShadowsProperties { Level = level, QualityIndex = 0, enabled = true });
			var data = new QualitiesData { FormatVersion = formatVersion, Settings = new List<SerializableQuality> { shadows } };
			// The cache source's type list lets the serializer write the concrete category types.
			return SerializationUtils<QualitiesData>.SerializeXml(data, new CachedQualityDataSource().GetUsedTypes().ToArray());
		}

		[Fact]
		public void ServiceAnswersTheEmbeddedLevelAndDefaultsForACategoryTheDataLacks()
		{
			var service = new QualityService();
			service.Begin();

			Assert.Equal("Embedded", service.GetQualityProperties<ShadowsProperties>().Level);
			// The data has no common category, so its default of 30 is answered.
			Assert.Equal(30f, service.GetQualityProperties<CommonQualityProperties>().UnloadPeriodImGameplay);
		}

		[Fact]
		public void DownloadedCacheIsUsedOnlyWithTheEmbeddedFormatVersion()
		{
			var container = new QualitySourcesContainer();
			container.SetupInitialSource();

			// Version 3 differs from the embedded version 2, so this cache is refused and false is
			// returned.
			bool otherFormat = container.SetupSource(new QualitySettingsUpdateInfo(QualitySettingsUpdateInfo.UpdateAction.UseNewCache, Xml(3, "Other")));
			bool sameFormat = container.SetupSource(new QualitySettingsUpdateInfo(QualitySettingsUpdateInfo.UpdateAction.UseNewCache, Xml(2, "Downloaded")));

			Assert.False(otherFormat);
			Assert.True(sameFormat);
			Assert.Equal("Downloaded", container.Data.Settings[0].GetCurrentSetting().Level);
			// A fresh cache source reads the same level, showing that the accepted cache was
			// saved.
			Assert.Equal("Downloaded", new CachedQualityDataSource().Load().Settings[0].GetCurrentSetting().Level);
		}

		[Fact]
		public void DiscardingTheCacheInUseFallsBackToTheEmbeddedData()
		{
			var container = new QualitySourcesContainer();
			container.SetupInitialSource();
			container.SetupSource(new QualitySettingsUpdateInfo(QualitySettingsUpdateInfo.UpdateAction.UseNewCache, Xml(2, "Downloaded")));

			// An update built from InvalidCdnConfiguration drops the cache in use; the container
			// returns to the embedded data and reports a change.
			bool changed = container.SetupSource(QualitySettingsUpdateInfo.Create(BattleMechs.Client.Message.ResponseError.InvalidCdnConfiguration, null));

			Assert.True(changed);
			Assert.Equal("Embedded", container.Data.Settings[0].GetCurrentSetting().Level);
		}
	}
}
