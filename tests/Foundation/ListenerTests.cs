using MVCS.View.Workshop.Widgets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Foundation
{
	/// <summary>
	/// The workshop's selection button (WorkshopSelectionButton) maps its button's clicks to its
	/// OnClick signal with MapListener and ties that listener to itself with DisposeWith.
	/// </summary>
	public class ListenerTests
	{
		[Fact]
		public void MappedListenerStopsHearingOnceItsOwnerIsDisposed()
		{
			EngineLoop.Reset();
			var root = new GameObject("#produce-button");
			var uiButton = root.AddComponent<Button>();
			var button = new WorkshopSelectionButton();
			button.SetRoot(root.transform);
			var clicks = 0;
			button.OnClick.AddListener(() => clicks++);

			uiButton.onClick.Invoke();
			button.Dispose();
			uiButton.onClick.Invoke();

			Assert.Equal(1, clicks);
		}
	}
}
