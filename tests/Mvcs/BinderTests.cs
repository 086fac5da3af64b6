/*
 * Builds a small MVCS installer that binds NoteSignal to NoteCommand and NoteView to NoteMediator,
 * then checks the binders' rules. Each dispatch runs a new command injected with that dispatch's
 * string. A null payload raises SignalException without stopping later dispatches. The mediation
 * binder rejects a second binding for a view type, and rejects removing a view it never
 * registered.
 */
using System;
using System.Collections.Generic;
using Solvovel.App.MVCS.Commands;
using Solvovel.App.MVCS.Installer;
using Solvovel.App.MVCS.Mediation;
using strange.extensions.signal.impl;
using UnityEngine;
using Xunit;
using Zenject;

namespace Tests.Mvcs
{
	/// <summary>
	/// The rules of the MVCS installer's binders: signal payloads reach the commands, and a view type
	/// has one mediator.
	/// </summary>
	public class BinderTests
	{
		public class NoteSignal : Signal<string>
		{
		}

		public class NoteCommand : ICommand
		{
			/// <summary>
			/// This list is static so that each new command instance appends to the same place;
			/// Install clears it before each test.
			/// </summary>
			public static readonly List<string> Notes = new List<string>();

			/// <summary>
			/// The dispatched string is injected into this private field before Execute runs.
			/// </summary>
			[Inject]
			private string _note;

			public void Execute()
			{
				Notes.Add(_note);
			}
		}

		public class NoteView : MonoBehaviour, IView
		{
		}

		public class NoteMediator : IMediator
		{
			public void OnRegister()
			{
			}

			public void OnRemove()
			{
			}
		}

		public class NoteInstaller : MvcsInstaller
		{
			/// <summary>
			/// Exposes the protected container and mediator binder so the tests can resolve signals
			/// and call the binder directly.
			/// </summary>
			public DiContainer Context => Container;

			public IMediationBinder MediationBinder => _mediatorBinder;

			protected override void Install()
			{
				_commandBinder.Bind<NoteSignal, NoteCommand>();
				_mediatorBinder.Bind<NoteView, NoteMediator>();
			}
		}

		private static NoteInstaller Install()
		{
			EngineLoop.Reset();
			NoteCommand.Notes.Clear();
			// The tests resolve the signal right after AddComponent, so the bindings must already
			// exist by then.
			return new GameObject("Context").AddComponent<NoteInstaller>();
		}

		[Fact]
		public void EachDispatchGivesItsPayloadToANewCommand()
		{
			var signal = Install().Context.Resolve<NoteSignal>();

			signal.Dispatch("first");
			signal.Dispatch("second");

			Assert.Equal(new[] { "first", "second" }, NoteCommand.Notes);
		}

		[Fact]
		public void ANullPayloadThrowsAndTheNextDispatchStillRuns()
		{
			var signal = Install().Context.Resolve<NoteSignal>();

			// A null payload cannot be injected into the command, so dispatch throws with
			// COMMAND_NULL_INJECTION and no note is added.
			var error = Assert.Throws<SignalException>(() => signal.Dispatch(null));
			signal.Dispatch("after");

			Assert.Equal(SignalExceptionType.COMMAND_NULL_INJECTION, error.Type);
			Assert.Equal(new[] { "after" }, NoteCommand.Notes);
		}

		[Fact]
		public void AViewTypeTakesOneMediatorAndAViewNeverAddedCannotBeRemoved()
		{
			var binder = Install().MediationBinder;

			// Install already bound NoteView, so a second Bind for the same view type throws.
			Assert.Throws<ArgumentException>(() => binder.Bind<NoteView, NoteMediator>());
			Assert.Throws<ArgumentException>(() => binder.OnRemoved(new GameObject("View").AddComponent<NoteView>()));
		}
	}
}
