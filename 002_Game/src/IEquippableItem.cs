/// <summary>
/// An item that can sit in a mech's slot.
/// </summary>
public interface IEquippableItem
{
	bool IsEquipped { get; }
}
