// Stands in for Zenject's IFactory<TParam, TValue>.
namespace Zenject
{
	public interface IFactory<TParam, TValue>
	{
		TValue Create(TParam param);
	}
}
