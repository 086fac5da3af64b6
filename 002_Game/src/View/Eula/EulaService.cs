using System;
using System.Collections;
using Game.Core;
using RSG;
using UnityEngine;

namespace View.Eula
{
	/// <summary>
	/// Downloads the text of the licence agreement from its address.
	/// </summary>
	public static class EulaService
	{
		/// <summary>
		/// A promise of the document's text, rejected when the download fails; null when there is no
		/// address or no app to run the download.
		/// </summary>
		public static IPromise<string> Load(string url)
		{
			if (string.IsNullOrEmpty(url) || ApplicationContext.CoroutineRunner == null)
			{
				return null;
			}

			var promise = new Promise<string>();
			ApplicationContext.CoroutineRunner.Start(Download(url, promise));
			return promise;
		}

		private static IEnumerator Download(string url, Promise<string> promise)
		{
			var www = new WWW(url);
			yield return www;
			if (string.IsNullOrEmpty(www.error))
			{
				promise.Resolve(www.text);
			}
			else
			{
				promise.Reject(new Exception(www.error));
			}
		}
	}
}
