using ProtoBuf;

namespace BattleMechs.Client.Api
{
	/// <summary>
	/// A range of list positions; both ends are inclusive, so (0, 9) asks for ten entries.
	/// </summary>
	[ProtoContract]
	public class Window
	{
		public Window()
		{
		}

		public Window(int start, int end)
		{
			Start = start;
			End = end;
		}

		[ProtoMember(1)]
		public int Start { get; set; }

		[ProtoMember(2)]
		public int End { get; set; }
	}
}
