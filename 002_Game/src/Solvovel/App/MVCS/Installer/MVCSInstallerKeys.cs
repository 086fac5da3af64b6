namespace Solvovel.App.MVCS.Installer
{
	/// <summary>
	/// Ids of the bindings the MVCS installer makes.
	/// </summary>
	public static class MVCSInstallerKeys
	{
		/// <summary>
		/// The context's own container, as seen from the binders' sub-containers.
		/// </summary>
		public const string ContextContainer = "MVCS.ContextContainer";
	}
}
