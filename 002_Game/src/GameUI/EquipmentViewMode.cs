/*
 * Lists the two ways equipment can be displayed: Brief or Detailed.
 */
namespace GameUI
{
	public enum EquipmentViewMode
	{
		Brief,
		Detailed
	}
}
