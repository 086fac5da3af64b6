/*
 * Checks that uv_anim moves its renderer's main texture offset along x each frame by that frame's
 * delta time, leaving y at zero.
 */
using UnityEngine;
using Xunit;

namespace Tests.Zenrivan
{
    /// <summary>
    /// 003: uv_anim scrolls its renderer's texture.
    /// </summary>
    public class UvAnimTests
    {
        [Fact]
        public void UvAnim_MovesTheMainTextureOffsetByDeltaTimeEachFrame()
        {
            var water = new GameObject("water");
            var renderer = water.AddComponent<Renderer>();
            water.AddComponent<uv_anim>();
            var expected = 0f;

            for (var i = 0; i < 3; i++)
            {
                EngineLoop.RunFrame();
                // The expected offset is the sum of three frame delta times, compared to five
                // decimal places.
                expected += Time.deltaTime;
            }

            Assert.Equal(expected, renderer.material.mainTextureOffset.x, 5);
            Assert.Equal(0f, renderer.material.mainTextureOffset.y);
            Object.DestroyImmediate(water);
        }
    }
}
