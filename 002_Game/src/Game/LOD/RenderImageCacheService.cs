/*
 * Caches rendered images as PNG files in a RenderCache folder under the persistent data path. Each
 * file is named by a hash of key, game version and size. Begin creates the folder and counts its
 * files. SaveRenderToCache reads pixels from a RenderTexture, writes the PNG and trims the folder
 * once the count reaches the quality-configured maximum. GetRenderFromCache loads a file into a
 * new texture or returns null. File errors are swallowed, so callers treat null as a cache miss.
 */
using System;
using System.IO;
using System.Linq;

using Game.Core;
using Game.Network;

using UnityEngine;

namespace Game.LOD
{
    public class RenderImageCacheService : Service
    {
        /// <summary>
        /// Counted from the folder in Begin and incremented on each save, even one that overwrites
        /// an existing file. After a trim it is reset to MinCacheSize.
        /// </summary>
        private int _cacheRecordsCount;

        private string ImageCacheFolder
        {
            get { return Application.persistentDataPath + "/RenderCache"; }
        }


		public RenderImageCacheService() {}

        public override void Begin()
        {
            try
            {
                if (!Directory.Exists(ImageCacheFolder))
                {
                    Directory.CreateDirectory(ImageCacheFolder);
                }

                _cacheRecordsCount = GetCacheRecordsCount();
            }
            catch (Exception)
            {
                // If cache folder can't be created, we ignore it
                // and continue to work with empty cache.
            }
        }

        public override void End()
        {
        }

        public Texture2D GetRenderFromCache(string key, int width, int height)
        {
            string cacheFileName = GetCacheFileName(key, width, height);
            try
            {
                if (File.Exists(cacheFileName))
                {
                    // LoadImage replaces the placeholder size and format with those of the PNG.
                    // Passing true marks the texture non-readable, and the caller owns it.
                    Texture2D texture = new Texture2D(width, height, TextureFormat.ARGB32, false);
                    ImageConversion.LoadImage(texture, File.ReadAllBytes(cacheFileName), true);
                    return texture;
                }
            }
            catch (Exception)
            {
                // Means that load operation is not finished successfully.
            }

            return null;
        }

        public void SaveRenderToCache(string key, RenderTexture render)
        {
            // Nothing is written for an empty key or a texture that has not been created on the
            // GPU.
            if (render == null || !render.IsCreated() || string.IsNullOrEmpty(key))
            {
                return;
            }

            string cacheFileName = GetCacheFileName(key, render.width, render.height);
            try
            {
                // ReadPixels copies from the active render texture, so the render is made active
                // first and cleared right after.
                RenderTexture.active = render;

                Texture2D texture = new Texture2D(render.width, render.height, TextureFormat.ARGB32, false);
                texture.ReadPixels(new Rect(0, 0, render.width, render.height), 0, 0);

                RenderTexture.active = null;

                byte[] bytes = ImageConversion.EncodeToPNG(texture);
                // The temporary CPU texture is destroyed as soon as it is encoded, since only the
                // bytes are kept.
                UnityEngine.Object.Destroy(texture);
                if(bytes == null || bytes.Length == 0)
                {
                    return;
                }
                File.WriteAllBytes(cacheFileName, bytes);
                _cacheRecordsCount++;

                WipeLeastRecentUsed();

                return;
            }
            catch (Exception)
            {
                // Means that save operation is not finished successfully.
            }

            // Reached only after an exception: a partly written file is removed so a later read
            // cannot load a broken image.
            try
            {
                if (File.Exists(cacheFileName))
                {
                    File.Delete(cacheFileName);
                }
            }
            catch (Exception)
            {
                // Nothing can be done in that case.
            }
        }

        private int GetCacheRecordsCount()
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(ImageCacheFolder);
            FileInfo[] files = directoryInfo.GetFiles();
            return files.Length;
        }

        /// <summary>
        /// Keeps the MinCacheSize files with the newest access times once the count reaches
        /// MaxCacheSize. For example, with max 100 and min 40, the save that makes 100 deletes the
        /// 60 least recently accessed files and sets the count to 40.
        /// </summary>
        private void WipeLeastRecentUsed()
        {
            ImageCacheProperties cacheProps = ApplicationContext.QualityService.GetQualityProperties<ImageCacheProperties>();
            if (_cacheRecordsCount >= cacheProps.MaxCacheSize)
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(ImageCacheFolder);
                FileInfo[] files = directoryInfo.GetFiles();

                var orderedFiles = files.OrderByDescending(file => file.LastAccessTime).Skip(cacheProps.MinCacheSize);
                foreach (FileInfo fileInfo in orderedFiles)
                {
                    fileInfo.Delete();
                }

                _cacheRecordsCount = cacheProps.MinCacheSize;
            }
        }

        /// <summary>
        /// Including the game version means renders saved by another version never match. Width and
        /// height keep sizes of one key apart.
        /// </summary>
        private string GetCacheFileName(string key, int width, int height)
        {
            string fileName = string.Format("{0}{1}{2}{3}", key, NetworkManager.instance.gameVersion, width, height);
            string fileNameHash = MechHashUtils.GetHash(fileName);

            return string.Format("{0}/{1}", ImageCacheFolder, fileNameHash);
        }
    }
}
