// Stands in for Unity Test Tools' TestResultState (UnityTest): the outcome of a test.
namespace UnityTest
{
	public enum TestResultState
	{
	}
}
