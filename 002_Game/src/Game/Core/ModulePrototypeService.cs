using BattleMechs.Client.Message;

namespace Game.Core
{
	/// <summary>
	/// The server's module prototypes (every type, level and rank) for the signed-in player;
	/// null until whoever loads the server's type lists hands them over.
	/// </summary>
	public class ModulePrototypeService : Service
	{
		public Collection<ModuleProtoMessage> ModuleProtos { get; set; }
	}
}
