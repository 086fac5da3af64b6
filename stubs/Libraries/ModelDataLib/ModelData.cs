// Stands in for ModelDataLib's ModelData: the target of a using alias (GameUI/UpgradePopupEnums.cs); nothing of it is used.
namespace ModelDataLib
{
	public static class ModelData
	{
	}
}
