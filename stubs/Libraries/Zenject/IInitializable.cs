// Stands in for Zenject's IInitializable.
namespace Zenject
{
	/// <summary>
	/// Bound services of this kind are initialized once their installer has installed its bindings.
	/// </summary>
	public interface IInitializable
	{
		void Initialize();
	}
}
