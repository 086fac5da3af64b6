/*
 * Downloads a URL into a file on a pool thread, streaming the body in 16 KB chunks and reporting
 * received bytes over Content-Length as progress. onResponse is called once: with the exception if
 * any step fails, or with an empty response once the file is complete.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using ZENRIVAN.Common.Responses;
using ZENRIVAN.ResourceSystem.Common;
using ZENRIVAN.ResourceSystem.Infrastructure;

namespace Tests.Zenrivan
{
    /// <summary>
    /// The caller's IFileLoader for 007: downloads a URL to a path with HttpClient, reporting the
    /// share of bytes received, and answers once on a pool thread.
    /// </summary>
    class HttpFileLoader : IFileLoader
    {
        /// <summary>
        /// One client is shared by every loader.
        /// </summary>
        static readonly HttpClient Client = new HttpClient();

        public void LoadFile(string url, string path, OnProgress onProgress, Action<SimpleResponse> onResponse)
        {
            Task.Run(async () =>
            {
                try
                {
                    // ResponseHeadersRead returns as soon as the headers arrive, so the body is
                    // streamed rather than buffered first.
                    using (var response = await Client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
                    {
                        // A non-success status throws into the catch and becomes an error
                        // response.
                        response.EnsureSuccessStatusCode();
                        // Without a Content-Length the length is 0, and progress then stays at 0.
                        var length = response.Content.Headers.ContentLength ?? 0;
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        using (var source = await response.Content.ReadAsStreamAsync())
                        using (var target = File.Create(path))
                        {
                            var buffer = new byte[16384];
                            long received = 0;
                            int read;
                            while ((read = await source.ReadAsync(buffer, 0, buffer.Length)) > 0)
                            {
                                target.Write(buffer, 0, read);
                                received += read;
                                // For example, 8192 bytes received out of 16384 reports 0.5.
                                onProgress(length > 0 ? (float)received / length : 0f);
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    onResponse(new SimpleResponse(exception));
                    // Returning here keeps the success response from following the error.
                    return;
                }
                onResponse(new SimpleResponse());
            });
        }
    }
}
