/*
 * Read-only view of one test result: its state, message, logs, timing, identity, stack trace and
 * success or ignore flags.
 */
using UnityTest;

public interface ITestResult
{
  TestResultState ResultState { get; }

  string Message { get; }

  string Logs { get; }

  bool Executed { get; }

  string Name { get; }

  string FullName { get; }

  string Id { get; }

  bool IsSuccess { get; }

  double Duration { get; }

  string StackTrace { get; }

  bool IsIgnored { get; }
}
