// Stands in for ModelDataLib's ModelData: the target of a using alias (GameUI/UpgradePopup.2.cs); nothing of it is used.
namespace ModelDataLib
{
	public static class ModelData
	{
	}
}
