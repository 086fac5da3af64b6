/*
 * Chooses between an embedded and a cached source of quality data and keeps the loaded result in
 * Data. SetupInitialSource sets _activeSource, which GetMd5Hash and SetupSource read, so it needs
 * to run before them. SetupSource applies an update instruction by switching sources, replacing or
 * clearing the cache, and reloading. Failed loads fall back from the cache to the embedded source,
 * and from embedded to an empty QualitiesData with the cache cleared.
 */
using System;
using System.Collections.Generic;

namespace Game.LOD
{
    public class QualitySourcesContainer
    {
        public QualitySourcesContainer()
        {
            Data = new QualitiesData();
        }

        public QualitiesData Data { get; private set; }

        public void SetupInitialSource()
        {
            QualitiesData embeddedData = _embeddedSource.Load();
            if (embeddedData == null)
            {
                OnEmbeddedDataFallback();
                return;
            }

            // The embedded format version is the reference every cached or downloaded payload is
            // compared against.
            _embeddedFormatVersion = embeddedData.FormatVersion;

            QualitiesData cacheData = _cacheSource.Load();
            // A cache written in another format version is cleared rather than kept, and the
            // embedded data is used.
            if ((cacheData != null) && (cacheData.FormatVersion == _embeddedFormatVersion))
            {
                _activeSource = _cacheSource;
                Data = cacheData;
            }
            else
            {
                _cacheSource.Clear();

                _activeSource = _embeddedSource;
                Data = embeddedData;
            }
        }

        /// <summary>
        /// Returns true only when Data was reloaded; Skip, rejected contents and discarding an
        /// inactive cache return false.
        /// </summary>
        public bool SetupSource(QualitySettingsUpdateInfo updateInfo)
        {
            switch (updateInfo.Code)
            {
                case QualitySettingsUpdateInfo.UpdateAction.Skip:
                    break;

                case QualitySettingsUpdateInfo.UpdateAction.DiscardCache:
                {
                    // Clearing the active cache means Data must be reloaded from the embedded
                    // source. Clearing an inactive cache leaves Data unchanged.
                    if (_activeSource == _cacheSource)
                    {
                        _cacheSource.Clear();

                        _activeSource = _embeddedSource;
                        LoadActiveSource();

                        return true;
                    }
                    else
                    {
                        _cacheSource.Clear();
                    }

                    break;
                }

                case QualitySettingsUpdateInfo.UpdateAction.UseNewCache:
                {
                    // Contents that fail to parse or carry another format version are dropped, and
                    // the current source stays.
                    if (!IsValidVersion(updateInfo.Contents))
                    {
                        break;
                    }

                    // The old cache is cleared before the new contents are saved and loaded.
                    _cacheSource.Clear();

                    _cacheSource.SaveNew(updateInfo.Contents);

                    _activeSource = _cacheSource;
                    LoadActiveSource();

                    return true;
                }

                case QualitySettingsUpdateInfo.UpdateAction.ForceCache:
                {
                    _activeSource = _cacheSource;
                    LoadActiveSource();

                    return true;
                }

                case QualitySettingsUpdateInfo.UpdateAction.ForceEmbedded:
                {
                    _activeSource = _embeddedSource;
                    LoadActiveSource();

                    return true;
                }

                default:
                {
                    break;
                }
            }

            return false;
        }

        public string GetMd5Hash()
        {
            return _activeSource.GetMd5Hash();
        }

        /// <summary>
        /// Parses the contents with the embedded source's extra types. For example, with embedded
        /// version 3, contents of version 3 pass and version 2 fail. A null parse result also
        /// passes, and any exception counts as invalid.
        /// </summary>
        private bool IsValidVersion(string contents)
        {
            try
            {
                List<Type> types = _embeddedSource.GetUsedTypes() ?? new List<Type>();

                QualitiesData deserialized = SerializationUtils<QualitiesData>.DeserializeXmlString(contents, types.ToArray());
                return (deserialized == null) || (deserialized.FormatVersion == _embeddedFormatVersion);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// A null load from the cache switches to the embedded source and retries once. A null load
        /// from the embedded source ends in the empty-data fallback, so the recursion stops.
        /// </summary>
        private void LoadActiveSource()
        {
            QualitiesData data = _activeSource.Load();
            if (data == null)
            {
                if (_activeSource is CachedQualityDataSource)
                {
                    OnCacheDataFallback();
                }
                else
                {
                    OnEmbeddedDataFallback();
                }

                return;
            }

            Data = data;
        }

        private void OnCacheDataFallback()
        {
            _activeSource = _embeddedSource;
            LoadActiveSource();
        }

        /// <summary>
        /// After this, _embeddedFormatVersion is -1, so IsValidVersion accepts only contents whose
        /// version is -1 or that parse to null.
        /// </summary>
        private void OnEmbeddedDataFallback()
        {
            Data = new QualitiesData();

            _embeddedFormatVersion = -1;

            _activeSource = _embeddedSource;

            _cacheSource.Clear();
        }

        private QualityDataSourceBase _activeSource;
        private int _embeddedFormatVersion;
        private readonly EmbeddedQualityDataSource _embeddedSource = new EmbeddedQualityDataSource();
        private readonly CachedQualityDataSource _cacheSource = new CachedQualityDataSource();
    }
}
