/*
 * Downloads a URL to a local file path, reporting progress and then one SimpleResponse.
 */
using System;
using JetBrains.Annotations;
using ZENRIVAN.Common.Responses;
using ZENRIVAN.ResourceSystem.Infrastructure;

namespace ZENRIVAN.ResourceSystem.Common
{
    public interface IFileLoader
    {
        void LoadFile([NotNull] string url, [NotNull] string path,
            OnProgress onProgress, Action<SimpleResponse> onResponse);
    }
}
