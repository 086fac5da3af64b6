/*
 * Reports whether a healer can heal itself or others, and raises HealerChanged.
 */
namespace Game
{
	public interface IHealerInfo
	{
		bool CanHealSelf { get; }

		bool CanHealOther { get; }

		event System.Action HealerChanged;
	}
}
