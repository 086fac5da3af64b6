/*
 * Keeps serialized fake match infos in PlayerPrefs as one string, joined by a separator. The
 * constructor loads the list. TryAdd serializes a match, appends it and saves the whole list. Get,
 * Export and ParseAll read from memory, and Remove reloads from PlayerPrefs before deleting and
 * saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ModestTree;
using Scripts.Utils;
using UnityEngine;

namespace Game.Core
{
	public class CheatsSavedMatchesContainer
	{
		private const string Key = "CheatSavedMatches";
		private const string Separator = "[MatchSavedInfo:]";
		
		public List<string> MatchContents { get; private set; }

		public CheatsSavedMatchesContainer()
		{
			MatchContents = Load();
		}

		/// <summary>
		/// A null match or a serialization error is logged, and nothing is added or saved.
		/// </summary>
		public void TryAdd(Mock.FakeMatchInfo info)
		{
			if (info == null)
			{
				Debug.LogWarning("Null match passed");
				return;
			}

			string result;
			try
			{
				result = Mock.FakeMatchInfo.Serialize(info);
			}
			catch (Exception e)
			{
				Debug.LogError($"Error saving match {e}");
				return;
			}
			
			MatchContents.Add(result);
			Save(MatchContents);
		}

		public Mock.FakeMatchInfo Get(int index)
		{
			// An index outside the list yields null rather than throwing.
			if (index.InListRange(MatchContents))
			{
				var jsonStr = MatchContents[index];
				return Mock.FakeMatchInfo.Deserialize(jsonStr);
			}

			return null;
		}
		
		public string Export(int index)
		{
			return index.InListRange(MatchContents) ? MatchContents[index] : null;
		}
		
		public void Remove(int index)
		{
			// Reloads first, so the index refers to what PlayerPrefs currently holds.
			MatchContents = Load();
			if (index.InListRange(MatchContents))
			{
				MatchContents.RemoveAt(index);
				Debug.Log($"Removed match at index {index}");
				Save(MatchContents);
			}
		}

		public List<Mock.FakeMatchInfo> ParseAll()
		{
			List<Mock.FakeMatchInfo> res = new List<Mock.FakeMatchInfo>();
			foreach (var str in MatchContents)
			{
				var info = Mock.FakeMatchInfo.Deserialize(str);
				res.Add(info);
			}

			return res;
		}

		private List<string> Load()
		{
			try
			{
				var str = PlayerPrefs.GetString(Key, string.Empty);
				// Empty segments are dropped, so a missing key, which gives an empty string, loads
				// as an empty list.
				var split = str.Split(new[] {Separator}, StringSplitOptions.RemoveEmptyEntries);
				return split.Select(item => item.Replace(Separator, string.Empty)).ToList();
			}
			catch (Exception e)
			{
				// A parsing failure is logged and an empty list is returned instead.
				Debug.Log($"Error parsing: {e}");
			}

			return new List<string>();
		}

		private void Save(List<string> list)
		{
			try
			{
				var str = list.Join(Separator);

				PlayerPrefs.SetString(Key, str);
				PlayerPrefs.Save();
			}
			catch (Exception e)
			{
				// Save errors are only logged; the in-memory list keeps the change anyway.
				Debug.Log($"Error saving list {e}");
			}
		}
	}
}
