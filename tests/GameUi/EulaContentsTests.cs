/*
 * Registers the licence popup's mediator against a popup wired by hand, whose address points at a
 * local test server holding the agreement text. Frames then run until the contents group turns
 * active. The test checks that the downloaded text landed in a new piece of the scrolled text and
 * not in its template.
 */
using System.Reflection;
using System.Text;
using System.Threading;
using Tests.Zenrivan;
using UnityEngine;
using UnityEngine.UI;
using View.Eula;
using WWR.UI.Components;
using Xunit;

namespace Tests.GameUi
{
	/// <summary>
	/// The licence popup asks its mediator for the agreement's text, which is downloaded from the
	/// popup's address and shown in its scrolled text.
	/// </summary>
	public class EulaContentsTests
	{
		private static T Wire<T>(object target, string field, T value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
			return value;
		}

		private static GameObject Child(GameObject parent, string name)
		{
			var child = new GameObject(name);
			child.transform.SetParent(parent.transform, false);
			return child;
		}

		[Fact]
		public void AgreementTextIsDownloadedIntoThePopup()
		{
			EngineLoop.Reset();
			Tests.Core.GameApp.Running();
			using (var server = new LocalServer())
			{
				server.Files["eula.txt"] = Encoding.UTF8.GetBytes("Terms\nof use");
				var root = new GameObject("EulaContentsPopup");
				var popup = root.AddComponent<EulaContentsPopup>();
				typeof(EulaContentsPopup).GetProperty("Url").SetValue(popup, server.Url("eula.txt"));
				var contents = Child(root, "Contents");
				var text = Child(contents, "Text").AddComponent<PooledScrollableText>();
				var template = Wire(text, "_template", Child(text.gameObject, "Piece").AddComponent<Text>());
				Wire(popup, "_text", text);
				Wire(popup, "_loadingGroup", Child(root, "Loading"));
				Wire(popup, "_refreshGroup", Child(root, "Refresh"));
				Wire(popup, "_contentsGroup", contents);
				var mediator = new EulaContentsPopupMediator();
				Wire(mediator, "_view", popup);
				mediator.OnRegister();
				// The contents group is hidden here so that its becoming active marks the end of
				// loading.
				contents.SetActive(false);

				// The download completes outside the frame loop, so the test polls for up to 300
				// frames with a short sleep between them.
				for (var i = 0; i < 300 && !contents.activeSelf; i++)
				{
					EngineLoop.RunFrame();
					Thread.Sleep(5);
				}

				Assert.True(contents.activeSelf);
				// Index 0 is the template itself, because inactive children are included; index 1
				// is the first piece built from it.
				var piece = text.GetComponentsInChildren<Text>(true)[1];
				Assert.NotSame(template, piece);
				Assert.Equal("Terms\nof use", piece.text);
				mediator.OnRemove();
			}
		}
	}
}
