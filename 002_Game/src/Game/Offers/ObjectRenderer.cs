/*
 * Base for renderers that draw an object into a texture of fixed width and height, checking a
 * shared render image cache under a key each subclass computes before rendering anything.
 */
using System;
using Game.Core;
using Scripts.Utils;
using UnityEngine;

namespace Game.Offers
{
    public abstract class ObjectRenderer : IRenderer
    {
        private readonly int _w;
        private readonly int _h;

        protected ObjectRenderer(int w, int h)
        {
            _w = w;
            _h = h;
        }

        protected abstract string CalculateImageHashKey();
        protected abstract RSG.IPromise RenderTo(RenderTexture renderTexture);
        protected abstract void RenderTo(RenderTexture renderTexture, Action onFinish);

        public void Render(Action<Texture> callback)
        {
            var key = CalculateImageHashKey();
            var cacheService = ApplicationContext.RenderImageCacheService;
            // A cache hit hands the stored texture straight to the callback with no new render.
            var texture = cacheService.GetRenderFromCache(key, _w, _h);
            if (texture == null)
            {
                var renderTexture = new RenderTexture(_w, _h, 16, RenderTextureFormat.ARGB32,
                    RenderTextureReadWrite.Default);
                // Only the promise-based RenderTo is used here; on success the new texture is
                // cached under the key and passed on, on failure it is destroyed and the callback
                // is never invoked.
                RenderTo(renderTexture).Then(() =>
                    {
                        ApplicationContext.RenderImageCacheService.SaveRenderToCache(key, renderTexture);
                        callback.SafeInvoke<Texture>(renderTexture);
                    })
                    .Catch(ex => { UnityEngine.Object.Destroy(renderTexture); });
            }
            else
            {
                callback.SafeInvoke<Texture>(texture);
            }
        }
    }
}
