using System.Reflection;
using RSG;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.MVCS.Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Mvcs
{
	/// <summary>
	/// The MVCS example: its installer binds the binders, the view, the commands and the model; the
	/// start-up signal's command puts the dialog under the UI root; the dialog's view gets its
	/// mediator, which turns a click into a command and the model's answer into the view's text.
	/// </summary>
	public class MvcsExampleTests
	{
		private GameObject _uiRoot;

		/// <summary>
		/// The dialog prefab (a view with a text and a button with a label) lies under an inactive
		/// holder, so it stays asleep as a prefab does; the installer's object is activated once its
		/// serialized fields are set, so it installs then.
		/// </summary>
		private void StartScene()
		{
			EngineLoop.Reset();
			var prefabs = new GameObject("Prefabs");
			prefabs.SetActive(false);
			var dialog = new GameObject("Dialog");
			dialog.transform.SetParent(prefabs.transform);
			dialog.AddComponent<MvcsExampleView>();
			Child(dialog, "#what-happend-text").AddComponent<Text>();
			var button = Child(dialog, "#whats-up-button");
			button.AddComponent<Button>();
			Child(button, "#label").AddComponent<Text>();

			_uiRoot = new GameObject("UIRoot");
			var context = new GameObject("Context");
			context.SetActive(false);
			var installer = context.AddComponent<MvcsExampleMainSceneInstaller>();
			SetField(installer, "_dialogPrefab", dialog);
			SetField(installer, "_uiRoot", _uiRoot.transform);
			context.SetActive(true);
			EngineLoop.RunFrame();
		}

		private static GameObject Child(GameObject parent, string name)
		{
			var child = new GameObject(name);
			child.transform.SetParent(parent.transform);
			return child;
		}

		private static void SetField(object target, string name, object value)
		{
			target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		private GameObject Dialog => _uiRoot.transform.GetChild(0).gameObject;

		private Text WhatHappendText => Dialog.transform.Find("#what-happend-text").GetComponent<Text>();

		private void ClickWhatsUp()
		{
			Dialog.transform.Find("#whats-up-button").GetComponent<Button>().onClick.Invoke();
		}

		[Fact]
		public void StartUpShowsTheDialogWhoseMediatorRunsTheCommandOnClick()
		{
			StartScene();

			Assert.Equal(1, _uiRoot.transform.childCount);
			Assert.Equal("SUP??!", Dialog.transform.Find("#whats-up-button/#label").GetComponent<Text>().text);
			ClickWhatsUp();
			Assert.Equal("Static fields is new IoC", WhatHappendText.text);
		}

		[Fact]
		public void EachClickRunsANewCommandOnTheOneModelWhichWrapsAfterTheLastMessage()
		{
			StartScene();

			ClickWhatsUp();
			ClickWhatsUp();
			Assert.Equal("Hi penetration architecture is good", WhatHappendText.text);
			ClickWhatsUp();
			ClickWhatsUp();
			Assert.Equal("Static fields is new IoC", WhatHappendText.text);
		}

		[Fact]
		public void DestroyingTheViewRemovesItsMediator()
		{
			StartScene();
			var view = Dialog.GetComponent<MvcsExampleView>();
			var text = WhatHappendText;

			Object.Destroy(Dialog);
			EngineLoop.RunFrame();
			view.OnAskWhatsupClicked.Dispatch();

			Assert.Equal("", text.text);
		}

		[Fact]
		public void DestroyingTheViewCancelsThePromisesTiedToIt()
		{
			StartScene();
			var pending = new Promise();
			var settled = new Promise();
			pending.CancelWith(Dialog.GetComponent<MvcsExampleView>());
			settled.CancelWith(Dialog.GetComponent<MvcsExampleView>());
			settled.Resolve();

			Object.Destroy(Dialog);
			EngineLoop.RunFrame();

			Assert.Equal(PromiseState.Cancelled, pending.CurState);
			Assert.Equal(PromiseState.Resolved, settled.CurState);
		}
	}
}
