/*
 * Lists the two qualifiers an equipment tag can carry: Resist and Prone.
 */
namespace GameUI
{
	public enum EquipmentTagQualifier
	{
		Resist,
		Prone
	}
}
