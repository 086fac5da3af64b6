namespace Game.MeshTools
{
	/// <summary>
	/// What a mesh modificator tells its listeners of a finished change; callers read nothing of it yet.
	/// </summary>
	public struct MeshModificationInfo
	{
	}
}
