using System;

/// <summary>
/// A control that reports its action (a press of the button it shows) to listeners.
/// </summary>
public interface IActionEventProvider
{
	event Action<IActionEventProvider> ActionEvent;
}
