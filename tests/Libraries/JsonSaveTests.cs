/*
 * Writes JSON into a per-test temporary folder, then reads it back or inspects it with
 * Newtonsoft's JObject. SerializationUtils saves are checked for their JSON member names, an
 * indented layout, and a __type entry that lets a load through the base type return the derived
 * class. The benchmark DataCollector's report is checked to be a compact array with no type
 * entries.
 */
using System.Collections.Generic;
using System.IO;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Buff;
using Benchmark;
using Game;
using Game.Inbox.Notifications;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Libraries
{
	/// <summary>
	/// JSON saves through JsonFx (Game/SerializationUtils.cs) and the benchmark report.
	/// </summary>
	public class JsonSaveTests : System.IDisposable
	{
		/// <summary>
		/// A new GUID per instance keeps repeated or parallel runs from sharing files. Dispose
		/// deletes the folder with everything in it.
		/// </summary>
		private readonly string _folder = Path.Combine(Path.GetTempPath(), "json-save-" + System.Guid.NewGuid().ToString("N"));

		public JsonSaveTests()
		{
			Directory.CreateDirectory(_folder);
		}

		public void Dispose()
		{
			Directory.Delete(_folder, true);
		}

		[Fact]
		public void SavedTermLoadsBackUnderItsJsonNames()
		{
			var file = Path.Combine(_folder, "term.json");
			// The non-Latin value checks that the text comes back exactly as written.
			var term = new TextTerm { Term = "greeting", Text = new Dictionary<string, string> { { "en", "Hello" }, { "ru", "Привет" } } };

			SerializationUtils<TextTerm>.SerializeJson(term, file);
			var loaded = SerializationUtils<TextTerm>.DeserializeJson(file);

			Assert.Equal("greeting", loaded.Term);
			Assert.Equal(term.Text, loaded.Text);
			var json = JObject.Parse(File.ReadAllText(file));
			Assert.Equal("greeting", (string)json["term"]);
			Assert.Equal("Hello", (string)json["text"]["en"]);
			// Only the start of the entry is checked, so anything after the full type name is
			// allowed.
			Assert.StartsWith("Game.Inbox.Notifications.TextTerm", (string)json["__type"]);
			// A line break shows the save is indented.
			Assert.Contains("\n", File.ReadAllText(file));
		}

		[Fact]
		public void DerivedMessageLoadsBackAsItsOwnType()
		{
			var file = Path.Combine(_folder, "buff.json");
			// ActiveTill is past the int range, so the round trip checks that a long survives
			// whole.
			var buff = new ActiveBuff { id = "b1", Classifier = "armor", ActiveTill = 1234567890123L, NewBuff = 1 };

			SerializationUtils<BeanWithId>.SerializeJson(buff, file);
			// The buff is saved and loaded as BeanWithId, yet the type entry brings back
			// ActiveBuff.
			var loaded = Assert.IsType<ActiveBuff>(SerializationUtils<BeanWithId>.DeserializeJson(file));

			Assert.Equal("b1", loaded.id);
			Assert.Equal("armor", loaded.Classifier);
			Assert.Equal(1234567890123L, loaded.ActiveTill);
		}

		[Fact]
		public void MissingSaveLoadsAsNull()
		{
			// A missing file gives null rather than an exception.
			Assert.Null(SerializationUtils<TextTerm>.DeserializeJson(Path.Combine(_folder, "none.json")));
		}

		[Fact]
		public void BenchmarkReportListsEachStep()
		{
			var collector = new DataCollector();
			collector.BeginTest("hangar", new List<string> { "mech-7" });
			// Three frames with one Update each give the frames count of 3 checked below.
			for (var i = 0; i < 3; i++)
			{
				EngineLoop.RunFrame();
				collector.Update();
			}
			collector.EndTest();

			var report = JArray.Parse(collector.ToJson());

			var step = Assert.Single(report);
			Assert.Equal("hangar", (string)step["name"]);
			Assert.Equal(3, (int)step["frames"]);
			Assert.Equal("mech-7", (string)step["userKeys"][0]);
			// Unlike the saves above, the report carries no type entry and no line breaks.
			Assert.Null(step["__type"]);
			Assert.DoesNotContain("\n", collector.ToJson());
		}
	}
}
