/*
 * Resamples textures and copies render textures. ResizeTexture reads all mip-0 pixels, maps each
 * destination pixel back into source coordinates, samples them with the chosen filter and writes
 * the results into a new RGBA32 texture without mipmaps. ToTexture2D, an extension method, makes
 * the render texture active and reads it into a new Texture2D.
 */
using UnityEngine;

namespace TextureUtilities
{
    public static class TextureUtils
    {
        /// <summary>
        /// Filter choices with explicit values 0 to 2; any other value leaves destination pixels at
        /// their default color.
        /// </summary>
        public enum ImageFilterMode : int
        {
            Nearest = 0,
            Bilinear = 1,
            Average = 2
        }

        public static Texture2D ResizeTexture(Texture2D pSource, ImageFilterMode pFilterMode, float pScale)
        {

            //*** Variables
            int i;

            //*** Get All the source pixels
            Color[] aSourceColor = pSource.GetPixels(0);
            Vector2 vSourceSize = new Vector2(pSource.width, pSource.height);

            //*** Calculate New Size
            float xWidth = Mathf.RoundToInt((float)pSource.width * pScale);
            // Both sides are scaled and rounded: 100x50 at scale 0.5 gives 50x25.
            float xHeight = Mathf.RoundToInt((float)pSource.height * pScale);

            //*** Make New
            Texture2D oNewTex = new Texture2D((int)xWidth, (int)xHeight, TextureFormat.RGBA32, false);

            //*** Make destination array
            int xLength = (int)xWidth * (int)xHeight;
            Color[] aColor = new Color[xLength];

            // Source pixels covered by one destination pixel, for example 100 / 50 = 2 per axis;
            // only the Average filter uses it.
            Vector2 vPixelSize = new Vector2(vSourceSize.x / xWidth, vSourceSize.y / xHeight);

            //*** Loop through destination pixels and process
            Vector2 vCenter = new Vector2();
            // Pixels are visited row by row in GetPixels order, so index i is column i % width and
            // row i / width: at width 50, i = 123 is column 23, row 2.
            for (i = 0; i < xLength; i++)
            {

                //*** Figure out x&y
                float xX = i % xWidth;
                float xY = Mathf.Floor(i / xWidth);

                //*** Calculate Center
                vCenter.x = (xX / xWidth) * vSourceSize.x;
                // Scales the destination coordinate into source space: column 23 of 50 over a
                // width of 100 gives 46.
                vCenter.y = (xY / xHeight) * vSourceSize.y;

                //*** Do Based on mode
                //*** Nearest neighbour (testing)
                if (pFilterMode == ImageFilterMode.Nearest)
                {

                    //*** Nearest neighbour (testing)
                    vCenter.x = Mathf.Min(Mathf.Round(vCenter.x), vSourceSize.x - 1);
                    // Rounding can reach the size itself, so it is clamped to the last valid
                    // pixel.
                    vCenter.y = Mathf.Min(Mathf.Round(vCenter.y), vSourceSize.y - 1);

                    //*** Calculate source index
                    int xSourceIndex = (int)((vCenter.y * vSourceSize.x) + vCenter.x);

                    //*** Copy Pixel
                    aColor[i] = aSourceColor[xSourceIndex];
                }

                //*** Bilinear
                else if (pFilterMode == ImageFilterMode.Bilinear)
                {

                    //*** Get Ratios
                    float xRatioX = vCenter.x - Mathf.Floor(vCenter.x);
                    // The fractional parts become interpolation weights between neighboring
                    // pixels.
                    float xRatioY = vCenter.y - Mathf.Floor(vCenter.y);

                    // The ceiling neighbors are clamped so the right and bottom edges stay inside
                    // the source.
                    float xCeilX = Mathf.Min(Mathf.Ceil(vCenter.x), vSourceSize.x - 1);
                    float xCeilY = Mathf.Min(Mathf.Ceil(vCenter.y), vSourceSize.y - 1);

                    //*** Get Pixel index's
                    int xIndexTL = (int)((Mathf.Floor(vCenter.y) * vSourceSize.x) + Mathf.Floor(vCenter.x));
                    // The four corner indices are row * width + column; they are blended across by
                    // xRatioX and then down by xRatioY.
                    int xIndexTR = (int)((Mathf.Floor(vCenter.y) * vSourceSize.x) + xCeilX);
                    int xIndexBL = (int)((xCeilY * vSourceSize.x) + Mathf.Floor(vCenter.x));
                    int xIndexBR = (int)((xCeilY * vSourceSize.x) + xCeilX);

                    //*** Calculate Color
                    aColor[i] = Color.Lerp(
                        Color.Lerp(aSourceColor[xIndexTL], aSourceColor[xIndexTR], xRatioX),
                        Color.Lerp(aSourceColor[xIndexBL], aSourceColor[xIndexBR], xRatioX),
                        xRatioY
                    );
                }

                //*** Average
                else if (pFilterMode == ImageFilterMode.Average)
                {

                    //*** Calculate grid around point
                    int xXFrom = (int)Mathf.Max(Mathf.Floor(vCenter.x - vPixelSize.x * 0.5f), 0);
                    // The window is about one destination pixel wide around the point and clamped
                    // to the image: center 46 with size 2 covers columns 45 and 46.
                    int xXTo = (int)Mathf.Min(Mathf.Ceil(vCenter.x + vPixelSize.x * 0.5f), vSourceSize.x);
                    int xYFrom = (int)Mathf.Max(Mathf.Floor(vCenter.y - vPixelSize.y * 0.5f), 0);
                    int xYTo = (int)Mathf.Min(Mathf.Ceil(vCenter.y + vPixelSize.y * 0.5f), vSourceSize.y);

                    //*** Loop and accumulate
                    Color oColorTemp = new Color();
                    // Counts the samples so the summed color can be divided into a mean.
                    float xGridCount = 0;
                    for (int iy = xYFrom; iy < xYTo; iy++)
                    {
                        for (int ix = xXFrom; ix < xXTo; ix++)
                        {

                            //*** Get color
                            oColorTemp += aSourceColor[(int)(((float)iy * vSourceSize.x) + ix)];

                            //*** Sum
                            xGridCount++;
                        }
                    }

                    //*** Average Color
                    aColor[i] = oColorTemp / (float)xGridCount;
                }
            }

            //*** Set Pixels
            oNewTex.SetPixels(aColor);
            // Apply uploads the pixels written by SetPixels to the GPU.
            oNewTex.Apply();

            //*** Return
            return oNewTex;
        }

        public static Texture2D ToTexture2D(this RenderTexture renderTexture)
        {
            Texture2D texture = new Texture2D(renderTexture.width, renderTexture.height, TextureFormat.ARGB32, false);
            // ReadPixels copies from the active render texture, so this must be set first.
            RenderTexture.active = renderTexture;
            texture.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
            // Apply uploads the pixels read back by ReadPixels to the GPU.
            texture.Apply();
            return texture;
        }
    }
}
